/*
 * One user action: its date, its user, the action taken and its details.
 */
using System;

namespace IXDELOR.ERV.AuditLogs.Dtos
{
    public class UserActionDto
    {
        public DateTime Date { get; set; }

        public string User { get; set; }

        public string Action { get; set; }

        public string Details { get; set; }
    }
}
