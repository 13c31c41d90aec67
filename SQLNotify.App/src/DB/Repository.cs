/*
 * Reads and writes the report and audit_report tables in PostgreSQL through Npgsql, opening a new
 * connection for each call and disposing it when the call ends. Reports loads all reports first,
 * then every audit row, and hangs each audit row under its report, so each access of the property
 * reads both tables again. Save inserts or updates one report and writes its id back into it,
 * Delete removes one report by id, and AddAuditReport inserts one audit row.
 */
using Npgsql;
using System.Collections.Generic;
using System.Linq;

namespace SQLNotify.App.DB
{
    /// <summary>
    /// Reports and their audit rows in the tables of sql/reports.sql.
    /// </summary>
    public class Repository : IRepository
    {
        private readonly string _connectionString;

        public Repository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public List<Report> Reports
        {
            get
            {
                // Both queries share this connection, and the first reader is disposed before the
                // second command runs, because an Npgsql connection serves one open reader at a
                // time.
                using (var connection = Open())
                {
                    var reports = new List<Report>();
                    using (var reader = new NpgsqlCommand("select id, name, email, sql, template, duration, active, title from report order by id", connection).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            reports.Add(new Report
                            {
                                Id = reader.GetInt32(0),
                                Name = reader.GetString(1),
                                Email = reader.GetString(2),
                                SQL = reader.GetString(3),
                                Template = reader.GetString(4),
                                Duration = reader.GetInt32(5),
                                Active = reader.GetBoolean(6),
                                Title = reader.GetString(7)
                            });
                        }
                    }

                    // Audit rows are read only after all reports are in the list, so that each row
                    // can find its report.
                    using (var reader = new NpgsqlCommand("select id, report_id, recipients, md5, title, body, created_at from audit_report order by id", connection).ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Title and Body may be NULL and come back as null; the other columns
                            // are read as non-null, so a NULL in any of them throws.
                            var audit = new AuditReport
                            {
                                Id = reader.GetInt32(0),
                                ReportId = reader.GetInt32(1),
                                Recipients = reader.GetString(2),
                                MD5 = reader.GetString(3),
                                Title = reader.IsDBNull(4) ? null : reader.GetString(4),
                                Body = reader.IsDBNull(5) ? null : reader.GetString(5),
                                CreatedAt = reader.GetDateTime(6)
                            };
                            // Single throws when no loaded report has the row's ReportId, so one
                            // orphan audit row makes the whole read fail.
                            reports.Single(r => r.Id == audit.ReportId).AuditReports.Add(audit);
                        }
                    }

                    return reports;
                }
            }
        }

        public void AddAuditReport(AuditReport auditReport)
        {
            using (var connection = Open())
            {
                var command = new NpgsqlCommand("insert into audit_report (report_id, recipients, md5, title, body) values (@report, @recipients, @md5, @title, @body)", connection);
                command.Parameters.AddWithValue("report", auditReport.ReportId);
                command.Parameters.AddWithValue("recipients", auditReport.Recipients);
                command.Parameters.AddWithValue("md5", auditReport.MD5);
                // A null Title or Body is passed as DBNull.Value, which stores NULL in the column.
                command.Parameters.AddWithValue("title", (object)auditReport.Title ?? System.DBNull.Value);
                command.Parameters.AddWithValue("body", (object)auditReport.Body ?? System.DBNull.Value);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Inserts a new report (Id 0, which then gets its id) or updates an existing one.</summary>
        public void Save(Report report)
        {
            using (var connection = Open())
            {
                var command = new NpgsqlCommand(report.Id == 0
                    ? "insert into report (name, email, sql, template, duration, active, title) values (@name, @email, @sql, @template, @duration, @active, @title) returning id"
                    : "update report set name = @name, email = @email, sql = @sql, template = @template, duration = @duration, active = @active, title = @title where id = @id returning id", connection);
                // The id parameter is added in both cases, although only the update text uses @id.
                command.Parameters.AddWithValue("id", report.Id);
                command.Parameters.AddWithValue("name", report.Name);
                command.Parameters.AddWithValue("email", report.Email);
                command.Parameters.AddWithValue("sql", report.SQL);
                command.Parameters.AddWithValue("template", report.Template);
                command.Parameters.AddWithValue("duration", report.Duration);
                command.Parameters.AddWithValue("active", report.Active);
                command.Parameters.AddWithValue("title", report.Title);
                // For example, a new report with Id 0 gets the inserted row's id, say 7, so the
                // next Save of the same object updates row 7. An update whose id matches no row
                // returns no value, and the cast then throws.
                report.Id = (int)command.ExecuteScalar();
            }
        }

        public void Delete(int id)
        {
            using (var connection = Open())
            {
                // An id that matches no row deletes nothing and raises no error.
                var command = new NpgsqlCommand("delete from report where id = @id", connection);
                command.Parameters.AddWithValue("id", id);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Returns an already opened connection; the caller owns it and must dispose it, which
        /// every method here does with using.
        /// </summary>
        private NpgsqlConnection Open()
        {
            var connection = new NpgsqlConnection(_connectionString);
            connection.Open();
            return connection;
        }
    }
}
