/*
 * The signed-in tenant as the client sees it: id, tenancy name and display name, mapped from
 * Tenant.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Sessions.Dto
{
    [AutoMapFrom(typeof(Tenant))]
    public class TenantLoginInfoDto : EntityDto
    {
        public string TenancyName { get; set; }

        public string Name { get; set; }
    }
}
