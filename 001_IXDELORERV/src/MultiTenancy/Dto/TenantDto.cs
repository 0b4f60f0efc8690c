using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.MultiTenancy.Dto
{
    /// <summary>
    /// A tenant as listed; also the update input of the edit dialog.
    /// </summary>
    [AutoMapFrom(typeof(Tenant))]
    public class TenantDto : EntityDto
    {
        [Required]
        [MaxLength(64)]
        public string TenancyName { get; set; }

        [Required]
        [MaxLength(128)]
        public string Name { get; set; }

        public bool IsActive { get; set; }
    }
}
