/*
 * Declares the user service contract: async CRUD keyed by long, plus listing users and roles, a
 * user's UserRoleDepartmentDto entries and a password update.
 */
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users.Dto;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace IXDELOR.ERV.Users
{
    /// <summary>
    /// Create and update share CreateUpdateUserDto, and paging uses PagedResultRequestDto.
    /// </summary>
    public interface IUserAppService : IAsyncCrudAppService<UserDto, long, PagedResultRequestDto, CreateUpdateUserDto, CreateUpdateUserDto>
    {
        ListResultDto<UserDto> GetUsers(GetUsersInput input);

        Task<ListResultDto<RoleDto>> GetRoles();

        List<UserRoleDepartmentDto> GetUserRoleDepartments(long userId);

        Task UpdatePassword(UpdatePasswordInput input);
    }
}
