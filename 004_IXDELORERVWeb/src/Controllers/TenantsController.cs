/*
 * Serves the tenant admin pages to callers holding the Pages.Tenants permission. The list view
 * gets every tenant, and the edit modal gets one tenant loaded by id, both through the injected
 * tenant service.
 */
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.MultiTenancy;
using IXDELOR.ERV.MultiTenancy.Dto;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize("Pages.Tenants")]
    public class TenantsController : ERVControllerBase
    {
        private readonly ITenantAppService _tenantAppService;

        public TenantsController(ITenantAppService tenantAppService)
        {
            _tenantAppService = tenantAppService;
        }

        public async Task<ActionResult> Index()
        {
            // An int.MaxValue page size takes paging out of play, so the list shows all tenants at
            // once.
            var tenants = await _tenantAppService.GetAll(new PagedResultRequestDto {MaxResultCount = int.MaxValue});
            return View(tenants);
        }

        public async Task<ActionResult> EditTenantModal(int tenantId)
        {
            var tenant = await _tenantAppService.Get(new EntityDto(tenantId));
            return View("_EditTenantModal", tenant);
        }
    }
}
