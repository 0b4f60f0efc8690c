/*
 * Adds user-action search criteria to the inherited draw, start and length paging values.
 */
using IXDELOR.ERV.AuditLogs.Dtos;
using IXDELOR.ERV.Web.Models.DataTables;

namespace IXDELOR.ERV.Web.Models.UserActions
{
    public class SearchViewModel : DataTablesRequest
    {
        public SearchUserActionInput Search { get; set; }
    }
}
