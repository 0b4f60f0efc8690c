/*
 * Shows the role management page and the edit-role modal, both limited by the Pages.Roles
 * permission on the class. Each action reads roles and the full permission list from the role
 * application service and puts them in one view model for its view.
 */
using System;
using System.Threading.Tasks;
using Abp.AspNetCore.Mvc.Authorization;
using Abp.Authorization;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Roles;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Web.Models.Roles;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize("Pages.Roles")]
    public class RolesController : ERVControllerBase
    {
        private readonly IRoleAppService _roleAppService;

        public RolesController(IRoleAppService roleAppService)
        {
            _roleAppService = roleAppService;
        }

        public async Task<IActionResult> Index()
        {
            // A default PagedAndSortedResultRequestDto is sent, so the service's default paging
            // and sorting apply to the role list.
            var output = await _roleAppService.GetAllAsync(new Abp.Application.Services.Dto.PagedAndSortedResultRequestDto());

            var roles = output.Items; //Role DTOs
            // The permission list is fetched separately from the roles and holds every permission
            // the service returns.
            var permissions = (await _roleAppService.GetAllPermissions()).Items;

            var model = new RoleListViewModel
            {
                Roles = roles,
                Permissions = permissions
            };
            return View(model);
        }

        public async Task<ActionResult> EditRoleModal(int roleId)
        {
            var role = await _roleAppService.GetAsync(new Abp.Application.Services.Dto.EntityDto(roleId)); //Role DTO
            var permissions = (await _roleAppService.GetAllPermissions()).Items; //Permission DTOs

            var model = new EditRoleModalViewModel
            {
                Role = role,
                Permissions = permissions
            };

            // The view name _EditRoleModal is given explicitly because it differs from the action
            // name.
            return View("_EditRoleModal", model);
        }
    }
}
