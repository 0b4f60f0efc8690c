/*
 * Lists and edits tenants on top of TenantManager. Only users holding the Pages.Tenants permission
 * can call it, and every result is mapped to TenantDto.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.Authorization;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.MultiTenancy.Dto;

namespace IXDELOR.ERV.MultiTenancy
{
    [AbpAuthorize(PermissionNames.Pages_Tenants)]
    public class TenantAppService : ERVAppServiceBase, ITenantAppService
    {
        public Task<PagedResultDto<TenantDto>> GetAll(PagedResultRequestDto input)
        {
            // The ordered query runs twice: once for the page and once for the total. With
            // SkipCount 10 and MaxResultCount 10, it returns the 11th to 20th tenants by tenancy
            // name.
            var query = TenantManager.Tenants.OrderBy(t => t.TenancyName);
            var tenants = query.Skip(input.SkipCount).Take(input.MaxResultCount).ToList();

            return Task.FromResult(new PagedResultDto<TenantDto>(query.Count(), ObjectMapper.Map<List<TenantDto>>(tenants)));
        }

        public async Task<TenantDto> Get(EntityDto input)
        {
            return ObjectMapper.Map<TenantDto>(await TenantManager.GetByIdAsync(input.Id));
        }

        public async Task<TenantDto> Update(TenantDto input)
        {
            var tenant = await TenantManager.GetByIdAsync(input.Id);
            // Only these three fields are copied onto the loaded tenant before UpdateAsync saves
            // it.
            tenant.TenancyName = input.TenancyName;
            tenant.Name = input.Name;
            tenant.IsActive = input.IsActive;

            await TenantManager.UpdateAsync(tenant);

            return ObjectMapper.Map<TenantDto>(tenant);
        }
    }
}
