using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using Abp.Authorization;

namespace IXDELOR.ERV.Roles.Dto
{
    /// <summary>
    /// A defined permission with its localized display name.
    /// </summary>
    [AutoMapFrom(typeof(Permission))]
    public class PermissionDto : EntityDto<long>
    {
        public string Name { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }
    }
}
