using System;
using System.IO;

namespace SQLNotify.App.Extensions
{
    public static class ExceptionExtension
    {
        private const string LogPath = "SQLNotify.App.log";

        /// <summary>Appends the exception to SQLNotify.App.log in the working folder and to the error output.</summary>
        public static void Log(this Exception exception)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {exception}";
            Console.Error.WriteLine(line);
            File.AppendAllText(LogPath, line + Environment.NewLine);
        }
    }
}
