/*
 * Pairs a role with the full permission list. It reports whether the role's permission names
 * contain a given permission's Name, by exact string match.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Roles.Dto;

namespace IXDELOR.ERV.Web.Models.Roles
{
    public class EditRoleModalViewModel
    {
        public RoleDto Role { get; set; }

        public IReadOnlyList<PermissionDto> Permissions { get; set; }

        public bool HasPermission(PermissionDto permission)
        {
            return this.Permissions != null && Role.Permissions.Any(p => p == permission.Name);
        }
    }
}
