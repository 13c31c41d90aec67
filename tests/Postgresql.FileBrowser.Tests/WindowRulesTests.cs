/*
 * Checks the window's rules outside a running application: how ListViewManager formats rows and
 * picks icons, how TreeViewManager nests folders by DirId and finds a node by its tag, the MD5
 * helper, and Program's watcher that writes a checksum beside each downloaded file. SendFilesTests
 * drives Form1's send command end to end. A WinForms timer, started before the command runs, types
 * a path into Mono's file dialog and clicks Open while the command waits inside the dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Postgresql.FileBrowser.Common;
using Xunit;

namespace Postgresql.FileBrowser.Tests
{
    public class WindowRulesTests
    {
        private static Files File(short id, int dirId, string name, bool isDir = false, long size = 0)
        {
            // Path is always "/" plus the name, since these tests look only at names, ids and
            // sizes.
            return new Files { Id = id, DirId = dirId, Name = name, IsDir = isDir, Size = size, AddStamp = DateTime.Now, Path = "/" + name };
        }

        [Fact]
        public void ListShowsNameTypeSizeWithUnitAndIconByExtension()
        {
            var imageList = new ImageList();
            // Only these three keys exist, so any extension other than PDF has to fall back to
            // "unknown".
            foreach (var key in new[] { "Folder-icon.png", "PDF", "unknown" })
                imageList.Images.Add(key, new System.Drawing.Bitmap(16, 16));
            var listView = new ListView();

            new ListViewManager(listView, imageList).Refresh(new[]
            {
                File(1, 0, "report.pdf", size: 999),
                File(2, 0, "notes.txt", size: 1000),
                File(3, 0, "big.bin", size: 1500000),
                File(4, 0, "huge.iso", size: 2000000000),
                File(5, 0, "docs.pdf", isDir: true, size: 12),
            });

            var rows = listView.Items.Cast<ListViewItem>().ToList();
            Assert.Equal(new[] { "report", "notes", "big", "huge", "docs" }, rows.Select(r => r.SubItems[0].Text));
            // A file's type is its extension in upper case without the dot, while a folder keeps
            // its extension as written, ".pdf" here.
            Assert.Equal(new[] { "PDF", "TXT", "BIN", "ISO", ".pdf" }, rows.Select(r => r.SubItems[1].Text));
            // Units step at powers of 1000 and drop the fraction: 1000 gives "1 KB", 1500000 gives
            // "1 MB" and 2000000000 gives "2 GB", while a folder's 12 stays in bytes.
            Assert.Equal(new[] { "999 B", "1 KB", "1 MB", "2 GB", "12 B" }, rows.Select(r => r.SubItems[3].Text));
            // Icons are looked up by the upper-case extension, and a folder gets the folder icon
            // whatever its name.
            Assert.Equal(new[] { "PDF", "unknown", "unknown", "unknown", "Folder-icon.png" }, rows.Select(r => r.ImageKey));
        }

        [Fact]
        public void TreeNestsFoldersByDirIdAndSelectsByTag()
        {
            var tree = new TreeView();
            tree.Nodes.Add(new TreeNode("root"));
            var manager = new TreeViewManager(tree);
            var inner = File(3, 2, "inner", true);

            // Entries with DirId 0 go under the root node, and inner (DirId 2) goes under b, the
            // folder whose Id is 2.
            manager.CreateDirStructure(new List<Files> { File(1, 0, "a", true), File(2, 0, "b", true), inner });
            // The tag passed differs from inner only in its name and object, yet the node holding
            // inner is the one selected.
            manager.SelectNodeByTag(File(3, 2, "copy of inner", true));

            Assert.Equal(new[] { "a", "b" }, tree.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Same(inner, tree.Nodes[0].Nodes[1].Nodes[0].Tag);
            Assert.Same(inner, manager.GetCurrectSelectedDir());
        }

        [Fact]
        public void Md5IsLowercaseHexOfTheFileContent()
        {
            var path = Path.GetTempFileName();
            System.IO.File.WriteAllText(path, "abc");
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", FileExtension.MD5(path));
            System.IO.File.Delete(path);
        }

        [Fact]
        public void WatcherWritesTheMd5BesideEachNewFileInTheDownloadFolder()
        {
            using (var work = new WorkFolder())
            {
                Program.Configuration = new Configuration();
                // ConfigureWatcher is private static and returns the watcher as an IDisposable;
                // Program.Configuration is set first so that it knows which folder to watch.
                var watch = typeof(Program).GetMethod("ConfigureWatcher", BindingFlags.NonPublic | BindingFlags.Static);
                using ((IDisposable)watch.Invoke(null, null))
                {
                    var file = Path.Combine(Program.Configuration.DownloadedFileDir, "a.txt");
                    // The file is written outside the watched folder and moved in, so it arrives
                    // there complete.
                    System.IO.File.WriteAllText(Path.Combine(work.Dir, "a.txt"), "abc");
                    System.IO.File.Move(Path.Combine(work.Dir, "a.txt"), file);

                    // Polls up to 100 times at 100 ms, 10 seconds in all, for the checksum file.
                    for (var i = 0; i < 100 && !System.IO.File.Exists(file + ".md5"); i++)
                        Thread.Sleep(100);
                    // The extra pause gives the watcher time to react to the .md5 file itself,
                    // which would show up as a .md5.md5 file.
                    Thread.Sleep(300);
                    Assert.Equal("900150983cd24fb0d6963f7d28e17f72", System.IO.File.ReadAllText(file + ".md5"));
                    Assert.False(System.IO.File.Exists(file + ".md5.md5"));
                }
            }
        }
    }
}

namespace Postgresql.FileBrowser.Tests
{
    public class SendFilesTests
    {
        /// <summary>
        /// Mono's file dialog: the chosen path typed into its file name box, then "Open". A note
        /// it shows on the way (such as a remembered folder that is gone) is closed with "OK".
        /// </summary>
        private static void ChooseInNextFileDialog(string path)
        {
            // A WinForms timer ticks on the UI thread, and the modal dialog's message loop keeps
            // the ticks running while the send command is blocked inside it.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            var opened = false;
            var ticks = 0;
            timer.Tick += (s, e) =>
            {
                var modal = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                // ticks grows only on ticks where a modal form is showing, so the limit of 150 (30
                // seconds at 200 ms) counts time spent in dialogs. A tick with no modal form stops
                // the timer only after the path has been submitted.
                if (modal.Count == 0 || ++ticks > 150)
                {
                    if (opened || ticks > 150)
                        timer.Stop();
                    return;
                }
                // Mono's message box is recognised by its type name, and its OK button closes it
                // before the dialog itself is handled.
                var note = modal.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (note != null)
                {
                    All(note).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                    return;
                }
                var controls = All(modal.Last()).ToList();
                // The file name box is the control whose type is exactly ComboBox with the
                // DropDown style, which excludes derived combo boxes in the dialog.
                var name = controls.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                name.Text = path;
                // Set before the click, so the first tick after the dialog closes stops the timer.
                opened = true;
                controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
            };
            timer.Start();
        }

        private static IEnumerable<Control> All(Control parent)
        {
            // Yields each control before its children, depth first, so dialogs nested inside
            // panels are searched completely.
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var inner in All(child))
                    yield return inner;
            }
        }

        [Fact]
        public void SendFilesUploadsTheChosenFileIntoTheSelectedFolder()
        {
            using (var work = new WorkFolder())
            {
                // Mono's file dialog reopens the folder it remembers from its last use, which an
                // earlier run of this test has deleted.
                System.IO.File.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), ".mono", "mwf_config"));
                work.Write("docs/old.txt", "old");
                var chosen = work.Write("new.txt", "new");
                Program.Configuration = new Configuration();
                Program.Repository = WorkFolder.Repository();
                // Fills the repository with /docs before the form loads, so the tree has a folder
                // to select.
                Program.Repository.UploadFiles(Path.Combine(work.Dir, "docs"), "/");

                using (var form = new Form1())
                {
                    // Showing the form creates its controls and fills the tree from the
                    // repository.
                    form.Show();
                    var tree = (TreeView)form.GetType().GetField("twDir", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // The root's first child is /docs, the only folder uploaded.
                    tree.SelectedNode = tree.Nodes[0].Nodes[0];
                    // The timer has to be armed before the handler runs, because the handler does
                    // not return until the dialog closes.
                    ChooseInNextFileDialog(chosen);

                    // The menu handler is private and is invoked by reflection with the form as
                    // sender; the timer picks the file while this call waits.
                    form.GetType().GetMethod("wyślijFolderToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { form, EventArgs.Empty });

                    var list = (ListView)form.GetType().GetField("lstDBFiles", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    // After the upload the list shows the selected folder's files by name without
                    // extension: the new file and the one already there.
                    Assert.Equal(new[] { "new", "old" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(t => t));
                }
                Assert.Contains("/docs/new.txt", Program.Repository.GetAll().Select(f => f.Path));
            }
        }
    }
}
