using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace SQLNotify.App.Tests
{
    /// <summary>
    /// A working folder with the test settings (database valdaza_o_test), and helpers that drive
    /// the report dialog and the modal windows it opens (Mono's own message box and file dialog).
    /// </summary>
    public sealed class WorkFolder : IDisposable
    {
        private readonly string _start = Directory.GetCurrentDirectory();
        public readonly string Dir = Path.Combine(Path.GetTempPath(), "sqlnotify-" + Guid.NewGuid().ToString("N"));

        public WorkFolder()
        {
            Directory.CreateDirectory(Dir);
            foreach (var file in new[] { "configure.ini", "SQLNotify.App.json" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file), Path.Combine(Dir, file));
            Directory.SetCurrentDirectory(Dir);
        }

        public void Dispose()
        {
            Directory.SetCurrentDirectory(_start);
            Directory.Delete(Dir, true);
        }
    }

    internal static class Dialogs
    {
        public static T Field<T>(this object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static void Invoke(this object owner, string handler)
        {
            owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, EventArgs.Empty });
        }

        /// <summary>Runs the message loop until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition)
        {
            var end = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < end)
                Application.DoEvents();
            if (!condition())
                throw new TimeoutException();
        }

        /// <summary>
        /// Answers the next modal window by clicking its button with this text, after fill; gives
        /// back the message box's text.
        /// </summary>
        public static Func<string> Answer(string button, Action<Form> fill = null)
        {
            string text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (form == null)
                    return;
                timer.Stop();
                var message = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                text = (string)message?.GetValue(form);
                fill?.Invoke(form);
                All(form).OfType<Button>().First(b => b.Text == button).PerformClick();
            };
            timer.Start();
            return () => text;
        }

        public static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var inner in All(child))
                    yield return inner;
            }
        }
    }
}
