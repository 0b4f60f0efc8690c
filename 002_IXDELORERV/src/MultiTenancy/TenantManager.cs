/*
 * A tenant manager typed to Tenant and User that adds no behavior of its own. The container
 * resolves the constructor's repositories, edition manager and feature store, and passes them
 * straight to ABP's base manager.
 */
using Abp.Application.Features;
using Abp.Domain.Repositories;
using Abp.MultiTenancy;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Editions;

namespace IXDELOR.ERV.MultiTenancy
{
    public class TenantManager : AbpTenantManager<Tenant, User>
    {
        public TenantManager(
            IRepository<Tenant> tenantRepository, 
            IRepository<TenantFeatureSetting, long> tenantFeatureRepository, 
            EditionManager editionManager,
            IAbpZeroFeatureValueStore featureValueStore)
            : base(
                tenantRepository, 
                tenantFeatureRepository, 
                editionManager,
                featureValueStore)
        {  
        }
    }
}
