/*
 * Runs BackendWorker end to end against PostgreSQL and a local mail server. Each test saves
 * reports, runs one or more worker passes over notify_orders, then parses the delivered mail files
 * and counts audit_report rows. Together the tests show each query row being rendered into
 * recipients, subject and body, mailed, and audited. An unchanged audited row is not mailed again
 * until Duration days have passed, while a changed row is mailed again. The constructor resets the
 * tables and empties the mailbox, so every count starts from zero.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using HandlebarsDotNet;
using Npgsql;
using SQLNotify.App.DB;
using Xunit;

namespace SQLNotify.App.Tests
{
    /// <summary>
    /// BackendWorker against PostgreSQL and the postfix server of scripts/smtp.sh, which delivers
    /// every recipient's copy into one Maildir.
    /// </summary>
    public class ServiceJobsTests : IDisposable
    {
        private const string Mailbox = "/var/mail/sqlnotify/all/new";
        private readonly WorkFolder _work = new WorkFolder();
        private readonly string _connectionString;
        private readonly Repository _repository;
        private readonly Settings _settings;

        public ServiceJobsTests()
        {
            HandlebarsHelper.Init();
            _connectionString = new Config().DatabaseConnection.ConnectionString;
            _repository = new Repository(_connectionString);
            _settings = Settings.Load();
            // Orders 1 and 2 are the rows that every default report reads.
            Execute("delete from report; drop table if exists notify_orders; create table notify_orders (id int, customer text, placed text)");
            AddOrder(1, "anna", "2026-12-01");
            AddOrder(2, "jan", "2026-12-02");
            foreach (var file in Directory.Exists(Mailbox) ? Directory.GetFiles(Mailbox) : new string[0])
                File.Delete(file);
        }

        public void Dispose()
        {
            _work.Dispose();
        }

        private void Execute(string sql, params (string, object)[] parameters)
        {
            using (var db = new NpgsqlConnection(_connectionString))
            {
                db.Open();
                var command = new NpgsqlCommand(sql, db);
                foreach (var (name, value) in parameters)
                    command.Parameters.AddWithValue(name, value);
                command.ExecuteNonQuery();
            }
        }

        private void AddOrder(int id, string customer, string placed)
        {
            Execute("insert into notify_orders values (@id, @customer, @placed)", ("id", id), ("customer", customer), ("placed", placed));
        }

        /// <summary>
        /// The default recipients give two copies per row, so one default report over both orders
        /// delivers four mails.
        /// </summary>
        private Report AddReport(string sql = "select id, customer, placed from notify_orders order by id", int duration = 0, bool active = true, string email = "{{customer}}@localhost; office@localhost")
        {
            var report = new Report
            {
                Name = "orders",
                SQL = sql,
                Email = email,
                Title = "Order {{id}}",
                Template = "<p>{{customer}} {{@date placed \"yyyy/MM/dd\"}}</p>",
                Duration = duration,
                Active = active
            };
            _repository.Save(report);
            return report;
        }

        private void Run(Settings settings = null)
        {
            // Wait blocks until one pass of a new worker has finished. All workers share the same
            // repository, so the audits persist between passes.
            new BackendWorker(new NpgsqlConnection(_connectionString), _repository, settings ?? _settings).Run().Wait();
        }

        /// <summary>Delivered copies as (recipient, subject, body), once count have arrived.</summary>
        private static List<(string To, string Subject, string Body)> Mails(int count)
        {
            var end = DateTime.Now.AddSeconds(30);
            // Polls for up to 30 seconds. The extra half second after that lets copies beyond
            // count arrive before the folder is read.
            while ((Directory.Exists(Mailbox) ? Directory.GetFiles(Mailbox).Length : 0) < count && DateTime.Now < end)
                Thread.Sleep(200);
            Thread.Sleep(500);
            return Directory.GetFiles(Mailbox).Select(File.ReadAllText).Select(text =>
            {
                // Headers and body are split at the first blank line. Delivered-To names the
                // copy's recipient, since every copy shares one folder.
                var parts = text.Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                var headers = parts[0].Split('\n');
                string Header(string name) => headers.First(h => h.StartsWith(name + ": ")).Substring(name.Length + 2);
                // Sorting by subject and then recipient keeps the order fixed for the assertions.
                return (Header("Delivered-To"), Header("Subject"), parts[1].Trim());
            }).OrderBy(m => m.Item2).ThenBy(m => m.Item1).ToList();
        }

        private int Audits()
        {
            return _repository.Reports.SelectMany(r => r.AuditReports).Count();
        }

        [Fact]
        public void EachRowIsMailedToItsRenderedRecipientsInsideTheBaseTemplate()
        {
            // The empty and trailing parts of the recipient list produce no extra copies.
            AddReport(email: "{{customer}}@localhost;; office@localhost;");

            Run();

            Assert.Equal(new[]
            {
                ("anna@localhost", "Order 1", "<html><body><p>anna 2026/12/01</p></body></html>"),
                ("office@localhost", "Order 1", "<html><body><p>anna 2026/12/01</p></body></html>"),
                ("jan@localhost", "Order 2", "<html><body><p>jan 2026/12/02</p></body></html>"),
                ("office@localhost", "Order 2", "<html><body><p>jan 2026/12/02</p></body></html>"),
            }, Mails(4));
            // The audit stores the rendered recipient string as is, empty parts included.
            Assert.Equal("anna@localhost;; office@localhost;", _repository.Reports.Single().AuditReports.First().Recipients);
        }

        [Fact]
        public void AuditedRowsAreNotSentAgainButChangedOnesAre()
        {
            AddReport();
            Run();
            Mails(4);

            Run();
            Execute("update notify_orders set placed = @placed where id = 2", ("placed", "2026-12-24"));
            Run();

            // The second pass sends nothing. Changing order 2 makes the third pass send two more
            // copies: 4 + 2 = 6 mails, and 2 + 1 = 3 audits.
            Assert.Equal(6, Mails(6).Count);
            Assert.Single(Mails(6), m => m.To == "jan@localhost" && m.Body.Contains("2026/12/24"));
            Assert.Equal(3, Audits());
        }

        [Fact]
        public void WithDurationAnAuditedRowIsSentAgainOnceThatManyDaysHavePassed()
        {
            AddReport(duration: 2);
            Run();
            Run();
            Assert.Equal(2, Audits());

            Execute("update audit_report set created_at = created_at - interval '1 day'");
            Run();
            // One day of age is less than the duration of 2, so nothing is resent.
            Assert.Equal(2, Audits());

            Execute("update audit_report set created_at = created_at - interval '2 days'");
            Run();
            // Three days in total passes the duration, so both rows are resent. That gives 4
            // audits and 8 copies.
            Assert.Equal(4, Audits());
            Assert.Equal(8, Mails(8).Count);
        }

        [Fact]
        public void InactiveAndFailingReportsSendNothingWhileTheOthersRun()
        {
            AddReport(active: false);
            AddReport(sql: "select * from missing_table");
            var working = AddReport(sql: "select id, customer, placed from notify_orders where id = 1");

            Run();

            Assert.Equal(new[] { "anna@localhost", "office@localhost" }, Mails(2).Select(m => m.To));
            Assert.Equal(new[] { working.Id }, _repository.Reports.Where(r => r.AuditReports.Any()).Select(r => r.Id));
            // The failing query is written to the log file in the work folder, while the inactive
            // report sends nothing.
            Assert.Contains("missing_table", File.ReadAllText(Path.Combine(_work.Dir, "SQLNotify.App.log")));
        }

        [Fact]
        public void AFailingSendLeavesTheRowUnaudited()
        {
            AddReport();
            var unreachable = Settings.Load();
            // Port 1 makes every send fail, so no row is audited. The next pass with the real
            // settings sends both rows.
            unreachable.Port = 1;

            Run(unreachable);
            Assert.Equal(0, Audits());

            Run();
            Assert.Equal(2, Audits());
        }

        [Theory]
        [InlineData("{{@date d}}", "2026-12-01", "01122026")]
        [InlineData("{{@date d \"yyyy-MM-dd HH:mm\"}}", "2026-12-01 13:45", "2026-12-01 13:45")]
        [InlineData("{{@date d}}", "not a date", "")]
        public void DateHelperFormatsADateStringAndWritesNothingForOtherText(string template, string value, string expected)
        {
            // Without a format, the date is written as day, month and year digits with no
            // separators. Text that does not parse as a date renders as nothing.
            Assert.Equal(expected, Handlebars.Compile(template)(new Dictionary<string, object> { ["d"] = value }));
        }
    }
}
