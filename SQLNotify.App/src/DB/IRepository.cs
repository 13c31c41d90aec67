using System.Collections.Generic;

namespace SQLNotify.App.DB
{
    public interface IRepository
    {
        /// <summary>Every report with its audit rows.</summary>
        List<Report> Reports { get; }

        void AddAuditReport(AuditReport auditReport);
    }
}
