using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;

namespace IXDELOR.ERV.Roles.Dto
{
    /// <summary>
    /// A role with the names of its granted permissions; also the update input.
    /// </summary>
    public class RoleDto : EntityDto<int>
    {
        [Required]
        [MaxLength(32)]
        public string Name { get; set; }

        [Required]
        [MaxLength(64)]
        public string DisplayName { get; set; }

        public string NormalizedName { get; set; }

        [MaxLength(5000)]
        public string Description { get; set; }

        public bool IsStatic { get; set; }

        public List<string> Permissions { get; set; }
    }
}
