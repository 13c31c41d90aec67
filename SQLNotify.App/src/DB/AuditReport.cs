/*
 * Holds one audit_report row; Repository attaches it to its Report by ReportId when reading, and
 * inserts it without its Id and CreatedAt.
 */
using System;

namespace SQLNotify.App.DB
{
    /// <summary>
    /// One mailed row of a report.
    /// </summary>
    public class AuditReport
    {
        public int Id { get; set; }

        public int ReportId { get; set; }

        public string Recipients { get; set; }

        public string MD5 { get; set; }

        public string Title { get; set; }

        public string Body { get; set; }

        public DateTime CreatedAt { get; set; }
    }
}
