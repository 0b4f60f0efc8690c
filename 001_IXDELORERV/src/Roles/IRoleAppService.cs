/*
 * Declares the role service contract: async CRUD keyed by int, paged listing, CreateRoleDto for
 * creation and RoleDto for updates.
 */
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Roles.Dto;
using System.Threading.Tasks;

namespace IXDELOR.ERV.Roles
{
    public interface IRoleAppService : IAsyncCrudAppService<RoleDto, int, PagedResultRequestDto, CreateRoleDto, RoleDto>
    {
        Task<ListResultDto<PermissionDto>> GetAllPermissions();
    }
}
