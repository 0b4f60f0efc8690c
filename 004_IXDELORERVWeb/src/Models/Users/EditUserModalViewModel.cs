/*
 * Pairs a user with the role list. It checks membership by comparing a role's NormalizedName with
 * the user's role names.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV.Web.Models.Users
{
    public class EditUserModalViewModel
    {
        public UserDto User { get; set; }

        public IReadOnlyList<RoleDto> Roles { get; set; }

        /// <summary>
        /// Returns false when RoleNames is null. User must not be null.
        /// </summary>
        public bool UserIsInRole(RoleDto role)
        {
            return User.RoleNames != null && User.RoleNames.Any(r => r == role.NormalizedName);
        }
    }
}
