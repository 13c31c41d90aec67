using System;
using System.IO;

namespace EcrPosDriver.NET.Lib
{
    /// <summary>
    /// The log file name gets a fresh GUID once, on the first WriteLine. Every later line goes to
    /// that same file.
    /// </summary>
    public class Logger
    {
        private static Logger _logger;
        private string _loggerFilePath;


        private const string _loggerDir = @"@tmp/Valdaza/EcrPosDriver";

        private Logger()
        {
            CreateDirIfNotExist();
            _loggerFilePath = GetLoggerFile();
        }

        /// <summary>
        /// Create logger directory
        /// </summary>
        private void CreateDirIfNotExist()
        {
            string baseDir = Path.Combine(Path.GetTempPath(), "Valdaza");
            if (!Directory.Exists(baseDir))
            {
                Directory.CreateDirectory(baseDir);
            }

            string logDir = Path.Combine(baseDir, "EcrPosDriver");
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }
        }

        /// <summary>
        /// Generate logger full filepath
        /// </summary>
        /// <returns></returns>
        private string GetLoggerFile()
        {   
            return Path.Combine(_loggerDir.Replace("@tmp", Path.GetTempPath()), Guid.NewGuid().ToString() + ".log");
        }

        /// <summary>
        /// Write log into file
        /// </summary>
        /// <param name="message">Message wchich should be printed in file</param>
        /// <param name="timestamp">Prefix the message with the current date and time</param>
        public static void WriteLine(string message, bool timestamp = true)
        {
            Factory();

            if (timestamp)
            {
                message = $"{DateTime.Now}: {message}";
            }

            // Each call opens, appends to and closes the file, so every line is on disk as soon as
            // the call returns.
            File.AppendAllText(_logger._loggerFilePath, $"{message} {Environment.NewLine}");
        }

        private static void Factory()
        {
            if(_logger == null)
            {
                _logger = new Logger();
            }
        }
    }
}
