/*
 * Holds read-only lists of users and roles, with no logic.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV.Web.Models.Users
{
    public class UserListViewModel
    {
        public IReadOnlyList<UserDto> Users { get; set; }

        public IReadOnlyList<RoleDto> Roles { get; set; }
    }
}
