/*
 * Input for a new role: a required name and display name with length caps, an optional
 * description, and the names of permissions to grant.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Roles.Dto
{
    public class CreateRoleDto
    {
        [Required]
        [MaxLength(32)]
        public string Name { get; set; }

        [Required]
        [MaxLength(64)]
        public string DisplayName { get; set; }

        [MaxLength(5000)]
        public string Description { get; set; }

        public List<string> Permissions { get; set; }
    }
}
