/*
 * Sends notification emails for active reports. Each report's SQL is run, and each result row is
 * fingerprinted and checked against the report's audit records. Rows that are due are rendered
 * through Handlebars templates for body, title and recipients, mailed over SMTP with SSL, and then
 * recorded as new audit entries.
 */
using HandlebarsDotNet;
using Newtonsoft.Json;
using Npgsql;
using SQLNotify.App.DB;
using SQLNotify.App.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading.Tasks;

namespace SQLNotify.App
{
    internal class BackendWorker
    {
        private readonly NpgsqlConnection _db;
        private readonly IRepository _repository;
        private readonly Settings _settings;

        public BackendWorker(NpgsqlConnection db, IRepository repository, Settings settings)
        {
            _db = db;
            _repository = repository;
            _settings = settings;
        }

        public async Task Run()
        {
            var reports = _repository.Reports.Where(r => r.Active);
            foreach (var report in reports)
            {
                try
                {
                    // Each report is handled on its own, so a failure is logged and the next
                    // report still runs.
                    await Report(report);
                }
                catch (Exception ex) { ex.Log(); }
            }
        }

        public async Task Report(Report report)
        {
            var data = await _db.Select<object>(report.SQL);
            // A null or empty result sends nothing.
            if (data == null || data.Count <= 0)
                return;

            var auditReports = report.AuditReports;
            foreach (var row in data)
            {
                // Rows with identical JSON get the same fingerprint, which is how a row is matched
                // to the audit records of earlier sends.
                var md5 = JsonConvert.SerializeObject(row).ToMD5();
                DateTime? lastAudit = null;
                if (auditReports.Where(a => a.MD5 == md5).Count() > 0)
                    lastAudit = auditReports.Where(a => a.MD5 == md5).Max(a => a.CreatedAt);

                if (auditReports.Where(a => a.MD5 == md5).Count() != 0)
                {
                    // A row already sent is skipped until the report's Duration in days has passed
                    // since its latest send. With Duration 7, a last send 3 days ago skips the row
                    // and one 8 days ago resends it. A Duration of zero or less never resends.
                    if (auditReports.Where(a => a.MD5 == md5).Count() <= 0 || report.Duration <= 0 || DateTime.Now <= lastAudit.Value.AddDays(report.Duration))
                        continue;
                }

                var bodyTemplate = Handlebars.Compile(report.Template);
                var mailBody = bodyTemplate(row);

                var baseTemplate = Handlebars.Compile(_settings.BaseTemplate);
                // The row-specific body is placed into the shared base template as Content.
                var html = baseTemplate(new { Content = mailBody });

                var titleTemplate = Handlebars.Compile(report.Title);
                var mailTitle = titleTemplate(row);

                var recipientsTemplate = Handlebars.Compile(report.Email);
                // Recipients are rendered from the row as well, so addresses can come from query
                // columns.
                var recipients = recipientsTemplate(row);

                // The rendered recipient list is split on ';', each address is trimmed and empty
                // parts (a trailing or doubled ';') are skipped.
                IEnumerable<string> addresses = recipients.Split(';').Select(t => t.Trim()).Where(t => t != "");

                MailMessage mail = new MailMessage
                {
                    From = new MailAddress(_settings.Email),
                    Subject = mailTitle,
                    Body = html,
                    IsBodyHtml = true
                };

                foreach (var address in addresses)
                {
                    mail.To.Add(address);
                }

                SmtpClient smtp = new SmtpClient
                {
                    Host = _settings.Server,
                    Port = _settings.Port,
                    Credentials = new NetworkCredential(_settings.Login, _settings.Password),
                    EnableSsl = true
                };

                using (mail)
                using (smtp)
                    smtp.Send(mail);
                // The audit is written only after Send returns. A send failure propagates to Run,
                // skips the report's remaining rows and leaves this row without an audit, so it
                // stays eligible on a later run.
                _repository.AddAuditReport(new AuditReport { ReportId = report.Id, Recipients = recipients, MD5 = md5, Title = mailTitle, Body = html });
            }
        }
    }
}
