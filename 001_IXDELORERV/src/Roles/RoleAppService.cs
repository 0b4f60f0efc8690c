/*
 * Provides role CRUD on ABP's async CRUD base, open only to Pages.Roles holders. Create, update
 * and delete go through RoleManager, so identity validation runs and its failures surface as
 * localized exceptions. Permissions travel as names: the input's names are matched against the
 * defined permissions and granted after the role is saved. Every returned RoleDto is then filled
 * with the role's granted permission names.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using Abp.Authorization;
using Abp.Domain.Repositories;
using Abp.IdentityFramework;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Roles.Dto;
using Microsoft.AspNetCore.Identity;

namespace IXDELOR.ERV.Roles
{
    [AbpAuthorize(PermissionNames.Pages_Roles)]
    public class RoleAppService : AsyncCrudAppService<Role, RoleDto, int, PagedResultRequestDto, CreateRoleDto, RoleDto>, IRoleAppService
    {
        private readonly RoleManager _roleManager;

        public RoleAppService(IRepository<Role> repository, RoleManager roleManager)
            : base(repository)
        {
            _roleManager = roleManager;
            // The CRUD base does not derive from ERVAppServiceBase, so the localization source is
            // set here.
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }

        public override async Task<RoleDto> CreateAsync(CreateRoleDto input)
        {
            CheckCreatePermission();

            var role = ObjectMapper.Map<Role>(input);
            // The role belongs to the caller's tenant; a null TenantId makes it a host role.
            role.TenantId = AbpSession.TenantId;
            role.SetNormalizedName();

            // The role is created first so that it exists when permissions are granted to it;
            // CheckErrors throws on failure, and then nothing is granted.
            CheckErrors(await _roleManager.CreateAsync(role));
            await _roleManager.SetGrantedPermissionsAsync(role, GetPermissions(input.Permissions));

            return MapToEntityDto(role);
        }

        public override async Task<RoleDto> UpdateAsync(RoleDto input)
        {
            CheckUpdatePermission();

            var role = await _roleManager.GetRoleByIdAsync(input.Id);
            // Mapping onto the loaded role leaves its Permissions alone, because the module's map
            // ignores them.
            ObjectMapper.Map(input, role);

            CheckErrors(await _roleManager.UpdateAsync(role));
            await _roleManager.SetGrantedPermissionsAsync(role, GetPermissions(input.Permissions));

            return MapToEntityDto(role);
        }

        public override async Task DeleteAsync(EntityDto<int> input)
        {
            CheckDeletePermission();

            var role = await _roleManager.GetRoleByIdAsync(input.Id);
            CheckErrors(await _roleManager.DeleteAsync(role));
        }

        public Task<ListResultDto<PermissionDto>> GetAllPermissions()
        {
            var permissions = PermissionManager.GetAllPermissions();

            return Task.FromResult(new ListResultDto<PermissionDto>(ObjectMapper.Map<List<PermissionDto>>(permissions)));
        }

        protected override RoleDto MapToEntityDto(Role role)
        {
            var roleDto = base.MapToEntityDto(role);
            // Blocks on the async lookup because the base method it overrides is synchronous.
            roleDto.Permissions = _roleManager.GetGrantedPermissionsAsync(role).GetAwaiter().GetResult()
                .Select(p => p.Name)
                .ToList();

            return roleDto;
        }

        protected override IQueryable<Role> ApplySorting(IQueryable<Role> query, PagedResultRequestDto input)
        {
            // Ignores any sorting in the request and always orders by display name.
            return query.OrderBy(r => r.DisplayName);
        }

        private IEnumerable<Permission> GetPermissions(List<string> permissionNames)
        {
            // A null list matches nothing, and names that match no defined permission are dropped:
            // ["Pages.Users", "Unknown"] yields only the Pages.Users permission.
            return PermissionManager.GetAllPermissions()
                .Where(p => permissionNames != null && permissionNames.Contains(p.Name))
                .ToList();
        }

        private void CheckErrors(IdentityResult identityResult)
        {
            identityResult.CheckErrors(LocalizationManager);
        }
    }
}
