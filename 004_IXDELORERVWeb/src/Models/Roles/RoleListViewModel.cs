/*
 * Holds read-only lists of roles and permissions side by side, with no logic.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Roles.Dto;

namespace IXDELOR.ERV.Web.Models.Roles
{
    public class RoleListViewModel
    {
        public IReadOnlyList<RoleDto> Roles { get; set; }
        
        public IReadOnlyList<PermissionDto> Permissions { get; set; }
    }
}
