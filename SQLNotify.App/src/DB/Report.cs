using System.Collections.Generic;

namespace SQLNotify.App.DB
{
    public class Report
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>Handlebars template of the recipients, separated by ';'.</summary>
        public string Email { get; set; }

        public string SQL { get; set; }

        public string Template { get; set; }

        /// <summary>Days after which an audited row is sent again; 0 sends it once.</summary>
        public int Duration { get; set; }

        public bool Active { get; set; }

        public string Title { get; set; }

        public List<AuditReport> AuditReports { get; set; } = new List<AuditReport>();
    }
}
