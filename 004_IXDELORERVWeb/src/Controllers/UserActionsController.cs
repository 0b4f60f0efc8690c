/*
 * Backs the user-actions page for any signed-in user. Index returns only the page shell. The table
 * on that page then posts its searches to Search, which runs them through the audit log service
 * and answers with JSON shaped for a DataTables grid.
 */
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.AuditLogs;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Web.Models.DataTables;
using IXDELOR.ERV.Web.Models.UserActions;
using IXDELOR.ERV.Web.Utils;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize()]
    public class UserActionsController : ERVControllerBase
    {
        private readonly IAuditLogAppService _auditLogAppService;

        public UserActionsController(
            IAuditLogAppService auditLogAppService
            )
        {
            _auditLogAppService = auditLogAppService;
        }

        [HttpGet]
        public IActionResult Index()
        {
            return View();
        }

        [HttpPost]
        public JsonResult Search(SearchViewModel model)
        {
            var users = _auditLogAppService.SearchUserActions(model.Search);
            // The request's draw counter goes back unchanged so the grid can match this reply to
            // its request, and the total and filtered counts drive its paging text.
            var response = new DataTablesResponse(model.Draw, users.AllUserActionsCount, users.FilteredUserActionsCount, users.UserActions);

            return new JsonResult(response, new LocalizedJsonSerializerSettings());
        }
    }
}
