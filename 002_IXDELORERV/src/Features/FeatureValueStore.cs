/*
 * Binds ABP's feature value store to this application's Tenant and User types so the container can
 * resolve it. It adds no behavior of its own: the base reads feature values through the cache, the
 * tenant and edition feature repositories, and the unit-of-work manager.
 */
using Abp.Application.Features;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Abp.MultiTenancy;
using Abp.Runtime.Caching;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Features
{
    public class FeatureValueStore : AbpFeatureValueStore<Tenant, User>
    {
        /// <summary>
        /// Forwards each injected service to the base constructor in the order the base declares
        /// them.
        /// </summary>
        public FeatureValueStore(
            ICacheManager cacheManager,
            IRepository<TenantFeatureSetting, long> tenantFeatureRepository,
            IRepository<Tenant> tenantRepository,
            IRepository<EditionFeatureSetting, long> editionFeatureRepository,
            IFeatureManager featureManager,
            IUnitOfWorkManager unitOfWorkManager
        ) : base(
            cacheManager,
            tenantFeatureRepository,
            tenantRepository,
            editionFeatureRepository,
            featureManager,
            unitOfWorkManager
        )
        {

        }
    }
}
