/*
 * Search input with an optional user id, an optional date range, a sort column and direction, and
 * a page number and length.
 */
using System;

namespace IXDELOR.ERV.AuditLogs.Dtos
{
    public class SearchUserActionInput
    {
        public int? UserId { get; set; }

        public DateTime? BeginningDate { get; set; }

        public DateTime? EndingDate { get; set; }

        public UserActionSearchOrderColumn OrderColumn { get; set; }

        public bool IsOrderAscending { get; set; }

        public int PageNumber { get; set; }

        public int PageLength { get; set; }
    }
}
