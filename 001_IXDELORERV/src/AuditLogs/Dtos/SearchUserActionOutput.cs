/*
 * Returns one page of user actions together with the total count and the filtered count.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.AuditLogs.Dtos
{
    public class SearchUserActionOutput
    {
        public List<UserActionDto> UserActions { get; set; }

        public int AllUserActionsCount { get; set; }

        public int FilteredUserActionsCount { get; set; }
    }
}
