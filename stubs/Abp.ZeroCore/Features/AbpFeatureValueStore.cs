// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Threading.Tasks;
using Abp.Authorization.Users;
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Abp.MultiTenancy;
using Abp.Runtime.Caching;

namespace Abp.Application.Features
{
    public interface IAbpZeroFeatureValueStore : IFeatureValueStore
    {
    }

    /// <summary>
    /// A feature's value for a tenant: the tenant's row, else null, so that FeatureChecker falls back to the
    /// feature's default. Rows are read on every call (no cache), as the application changes them straight
    /// through the repository.
    /// </summary>
    public class AbpFeatureValueStore<TTenant, TUser> : IAbpZeroFeatureValueStore, ITransientDependency
        where TTenant : AbpTenant<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpFeatureValueStore(
            ICacheManager cacheManager,
            IRepository<TenantFeatureSetting, long> tenantFeatureRepository,
            IRepository<TTenant> tenantRepository,
            IRepository<EditionFeatureSetting, long> editionFeatureRepository,
            IFeatureManager featureManager,
            IUnitOfWorkManager unitOfWorkManager)
        {
            CacheManager = cacheManager;
            TenantFeatureRepository = tenantFeatureRepository;
            FeatureManager = featureManager;
            UnitOfWorkManager = unitOfWorkManager;
        }

        protected ICacheManager CacheManager { get; }
        protected IRepository<TenantFeatureSetting, long> TenantFeatureRepository { get; }
        protected IFeatureManager FeatureManager { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }

        public virtual Task<string> GetValueOrNullAsync(int tenantId, Feature feature)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
                (await TenantFeatureRepository.FirstOrDefaultAsync(f => f.TenantId == tenantId && f.Name == feature.Name))?.Value);
        }

        public virtual string GetValueOrNull(int tenantId, Feature feature)
        {
            return UnitOfWorkManager.WithUnitOfWork(() =>
                TenantFeatureRepository.FirstOrDefault(f => f.TenantId == tenantId && f.Name == feature.Name)?.Value);
        }
    }
}
