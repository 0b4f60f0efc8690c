using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Users.Dto
{
    /// <summary>
    /// A department the user sees through one of the user's roles.
    /// </summary>
    [AutoMapFrom(typeof(UserRoleDepartment))]
    [AutoMapTo(typeof(UserRoleDepartment))]
    public class UserRoleDepartmentDto : EntityDto
    {
        public long UserId { get; set; }

        public int RoleId { get; set; }

        public int DepartmentId { get; set; }
    }
}
