using System;
using System.Windows.Forms;

namespace SQLNotify.App.UI.Extensions
{
    public static class ExceptionExtension
    {
        /// <summary>Shows the exception's message in an error box.</summary>
        public static void Show(this Exception exception)
        {
            MessageBox.Show(exception.Message, "Wystąpił błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
