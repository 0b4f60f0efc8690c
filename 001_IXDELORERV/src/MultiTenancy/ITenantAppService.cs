/*
 * GetAll returns one page of tenants plus the total count, Get loads one tenant by id, and Update
 * returns the tenant as saved.
 */
using System.Threading.Tasks;
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.MultiTenancy.Dto;

namespace IXDELOR.ERV.MultiTenancy
{
    /// <summary>
    /// Lists tenants and edits one.
    /// </summary>
    public interface ITenantAppService : IApplicationService
    {
        Task<PagedResultDto<TenantDto>> GetAll(PagedResultRequestDto input);

        Task<TenantDto> Get(EntityDto input);

        Task<TenantDto> Update(TenantDto input);
    }
}
