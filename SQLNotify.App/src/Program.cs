/*
 * Runs in one of two modes. With "service" as the first argument, it runs a BackendWorker forever
 * and sleeps Settings.Interval seconds after each run. Otherwise it sets up ReportWindowsService
 * and opens the AddReport dialog, empty or filled with the report whose id is the first argument.
 * When the dialog closes, SaveResult saves or deletes that report. Any exception is logged;
 * outside service mode it is also shown in a message box.
 */
using Npgsql;
using SQLNotify.App.DB;
using SQLNotify.App.Extensions;
using SQLNotify.App.UI.Extensions;
using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace SQLNotify.App
{
    internal static class Program
    {
        /// <summary>
        /// "service" runs the reports again and again with Settings.Interval seconds between runs;
        /// a report id opens its definition; no argument opens a new one.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var service = args.Length > 0 && args[0] == "service";
            try
            {
                HandlebarsHelper.Init();
                IConfig config = new Config();
                var connection = config.DatabaseConnection;
                var settings = Settings.Load();
                var repository = new Repository(connection.ConnectionString);

                if (service)
                {
                    var worker = new BackendWorker(new NpgsqlConnection(connection.ConnectionString), repository, settings);
                    // The loop has no exit. A failing run makes Wait throw an AggregateException,
                    // and the catch below then ends the service.
                    while (true)
                    {
                        worker.Run().Wait();
                        Thread.Sleep(TimeSpan.FromSeconds(settings.Interval));
                    }
                }

                ReportWindowsService.Connection = new NpgsqlConnection(connection.ConnectionString);
                ReportWindowsService.Settings = settings;
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Any first argument other than "service" must parse as an int; otherwise
                // int.Parse throws and the error is shown.
                int? id = args.Length > 0 ? int.Parse(args[0]) : (int?)null;
                var dialog = new AddReport();
                if (id.HasValue)
                {
                    dialog.Report = repository.Reports.Single(r => r.Id == id.Value);
                }
                Application.Run(dialog);
                SaveResult(dialog, repository, id);
            }
            catch (Exception ex)
            {
                ex.Log();
                if (!service)
                    ex.Show();
            }
        }

        /// <summary>
        /// The dialog's caller contract: with SuccessForm a null Report deletes the opened
        /// definition, any other Report is saved.
        /// </summary>
        internal static void SaveResult(IAddReport dialog, Repository repository, int? id)
        {
            if (!dialog.SuccessForm)
                return;

            if (dialog.Report == null)
                repository.Delete(id.Value);
            else
                repository.Save(dialog.Report);
        }
    }
}
