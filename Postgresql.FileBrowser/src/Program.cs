/*
 * Starts the program by setting up file logging and parsing the command line into an option kind
 * and a model. It then builds the shared configuration, database context and file repository
 * before dispatching to upload, download, delete, self-update or the GUI. Errors thrown during
 * setup or by the upload, download and delete branches are logged and shown in a Yes/No box, and
 * Yes restarts the application. The GUI runs alongside a recursive file watcher on the download
 * folder, which keeps a ".md5" sidecar hash for each file.
 */
using NLog;
using NLog.Config;
using NLog.Targets;
using Postgresql.FileBrowser.CLI;
using Postgresql.FileBrowser.Common;
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;


namespace Postgresql.FileBrowser
{
    static class Program
    {
        /// <summary>
        /// These are assigned in Main before SwitchOption runs, and every branch and the watcher
        /// read them from here.
        /// </summary>
        public static Configuration Configuration;
        public static DBContext Context;
        public static FileRepository Repository;

        [STAThread]
        static void Main(string[] args)
        {
            // Logging is configured first, so the argument dump and any later error reach the log
            // file.
            ConfigureLogger();
            LogManager.GetCurrentClassLogger().Info<string[]>("Main", args);

            // Parsing sits outside the try, so an exception thrown here skips the restart dialog.
            var opt = CLIManager.Parse(args, out object model);
            try
            {
                Configuration = new Configuration();
                Context = new DBContext(Configuration.ConnectionString);
                Repository = new FileRepository(Context);
                SwitchOption(opt, model);
            }
            catch (Exception ex)
            {
                LogManager.GetCurrentClassLogger().Error<Exception>(ex);
                // On Yes the application is relaunched; on No, Main simply returns and the process
                // ends.
                if (MessageBox.Show(ex.Message + "\nCzy chcesz zrestartować aplikację?", "Wystąpił błąd", MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    Application.Restart();
                }
            }

        }

        /// <summary>
        /// Each branch casts the model to the type that matches opt and calls PrepareProperty
        /// before reading its paths. A mismatched pair throws InvalidCastException, which is
        /// handled by the catch in Main.
        /// </summary>
        static void SwitchOption(OptionsEnum opt, object model)
        {
            switch (opt)
            {
                case OptionsEnum.UploadOptions:
                    var uploadOpt = (UploadOptions)model;
                    uploadOpt.PrepareProperty();
                    Repository.UploadFiles(uploadOpt.LocalPath, uploadOpt.DBPath);
                    break;
                case OptionsEnum.DownloadOptions:
                    var downloadOpt = (DownloadOptions)model;
                    downloadOpt.PrepareProperty();
                    Repository.DownloadFiles(downloadOpt.DBPath, downloadOpt.LocalPath);
                    break;
                case OptionsEnum.RemoveOperations:
                    var removeOpt = (RemoveOperations)model;
                    removeOpt.PrepareProperty();
                    Repository.Delete(removeOpt.DBPath);
                    break;
                // The update branch swallows all of its own exceptions, so an update failure
                // produces no dialog and no log entry. It uses the common connection string rather
                // than the per-database one.
                case OptionsEnum.TryUpdateProgram:
                    try
                    {
                        var updateOpt = (TryUpdateProgramOptions)model;
                        updateOpt.PrepareProperty();
                        var commonContext = new DBContext(Configuration.CommonConnectionString);
                        var instRepository = new InstRepository(commonContext);
                        if (instRepository.TryFindAndDownload(updateOpt.Version, Configuration.DatabaseName, updateOpt.InstPath))
                        {
                            // GetProcessById throws if that process has already ended, which lands
                            // in the empty catch, so the installer is not started.
                            if (updateOpt.Pid.HasValue)
                            {
                                // The installer runs once that program has ended. HasExited is polled
                                // because Mono's WaitForExit does not wait for a process that is not
                                // this one's child.
                                using (var process = Process.GetProcessById(updateOpt.Pid.Value))
                                {
                                    while (!process.HasExited)
                                    {
                                        System.Threading.Thread.Sleep(100);
                                    }
                                }
                            }
                            if (updateOpt.Run)
                            {
                                // The installer is launched with fixed switches, and only after a
                                // successful download.
                                Process.Start(updateOpt.InstPath, "/wpLicenseSkip=true /wpFinishSkip=true");
                            }
                        }
                    }
                    catch
                    {
                    }
                    break;
                // With no command-line option, the program opens the interactive window.
                case OptionsEnum.None:
                    LoadForm();
                    break;
            }
        }

        /// <summary>
        /// Visual styles and text rendering must be set before any form is created. The exception
        /// handlers only log, and the watcher is disposed when the main form closes and Run
        /// returns.
        /// </summary>
        static void LoadForm()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += Application_ThreadException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            using (ConfigureWatcher())
            {
                Application.Run(new Form1());
            }
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Error(e.ExceptionObject);
        }

        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            LogManager.GetCurrentClassLogger().Error<Exception>(e.Exception);
        }

        static void ConfigureLogger()
        {
            // Writes Debug through Fatal to a file named relative to the working directory.
            LoggingConfiguration config = new LoggingConfiguration();
            FileTarget fileTarget = new FileTarget("logfile")
            {
                FileName = "Postgresql.FileBrowser.log",
            };
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, fileTarget);
            LogManager.Configuration = config;
        }

        static FileSystemWatcher ConfigureWatcher()
        {
            FileSystemWatcher watcher = new FileSystemWatcher()
            {
                Path = Configuration.DownloadedFileDir,
                Filter = "*.*",
                IncludeSubdirectories = true,
                EnableRaisingEvents = true
            };
            watcher.Changed += (object sender, FileSystemEventArgs e) =>
            {
                if (File.Exists($"{e.FullPath}.md5"))
                {
                    var lastmd5 = File.ReadAllText($"{e.FullPath}.md5");
                    var checkmd5 = FileExtension.MD5(e.FullPath);
                    // A change is reported only when the content hash differs, so timestamp-only
                    // touches stay silent. The stored hash is updated before the message box
                    // shows.
                    if (lastmd5 != checkmd5)
                    {
                        File.WriteAllText($"{e.FullPath}.md5", checkmd5);
                        MessageBox.Show($"Wprowadzono zmiany w pliku {e.Name} - {e.ChangeType.ToString()} - {FileExtension.MD5(e.FullPath)}");
                    }
                }
            };

            watcher.Created += (object sender, FileSystemEventArgs e) =>
            {
                if (File.Exists(e.FullPath) && Path.GetExtension(e.FullPath) != ".md5")
                {
                    File.WriteAllText($"{e.FullPath}.md5", FileExtension.MD5(e.FullPath));
                }
            };
            return watcher;
        }
    }
}
