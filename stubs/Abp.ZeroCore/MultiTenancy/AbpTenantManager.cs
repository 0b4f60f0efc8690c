// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Editions;
using Abp.Application.Features;
using Abp.Authorization.Users;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Domain.Services;
using Abp.UI;

namespace Abp.MultiTenancy
{
    public class AbpTenantManager<TTenant, TUser> : IDomainService
        where TTenant : AbpTenant<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpTenantManager(
            IRepository<TTenant> tenantRepository,
            IRepository<TenantFeatureSetting, long> tenantFeatureRepository,
            AbpEditionManager editionManager,
            IAbpZeroFeatureValueStore featureValueStore)
        {
            TenantRepository = tenantRepository;
            TenantFeatureRepository = tenantFeatureRepository;
            EditionManager = editionManager;
            FeatureValueStore = featureValueStore;
        }

        protected IRepository<TTenant> TenantRepository { get; }
        protected IRepository<TenantFeatureSetting, long> TenantFeatureRepository { get; }
        protected AbpEditionManager EditionManager { get; }
        protected IAbpZeroFeatureValueStore FeatureValueStore { get; }

        public virtual IQueryable<TTenant> Tenants => TenantRepository.GetAll();

        public virtual Task<TTenant> FindByIdAsync(int id)
        {
            return TenantRepository.FirstOrDefaultAsync(id);
        }

        public virtual async Task<TTenant> GetByIdAsync(int id)
        {
            return await FindByIdAsync(id) ?? throw new EntityNotFoundException(typeof(TTenant), id);
        }

        public virtual async Task UpdateAsync(TTenant tenant)
        {
            await ValidateTenancyNameAsync(tenant);
            await TenantRepository.UpdateAsync(tenant);
        }

        /// <summary>
        /// ABP also rejects a tenancy name that does not match AbpTenant's TenancyNameRegex. This
        /// stub checks only for a blank or already taken name and gives fixed English messages.
        /// </summary>
        protected virtual async Task ValidateTenancyNameAsync(TTenant tenant)
        {
            if (string.IsNullOrWhiteSpace(tenant.TenancyName))
            {
                throw new UserFriendlyException("Tenancy name is required.");
            }

            if (await TenantRepository.CountAsync(t => t.TenancyName == tenant.TenancyName && t.Id != tenant.Id) > 0)
            {
                throw new UserFriendlyException($"Tenancy name {tenant.TenancyName} is already taken.");
            }
        }
    }
}
