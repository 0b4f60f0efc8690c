// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Features;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Domain.Services;
using Abp.Domain.Uow;

namespace Abp.Application.Editions
{
    public class AbpEditionManager : IDomainService
    {
        public AbpEditionManager(
            IRepository<Edition> editionRepository,
            IRepository<EditionFeatureSetting, long> editionFeatureRepository,
            IUnitOfWorkManager unitOfWorkManager)
        {
            EditionRepository = editionRepository;
            EditionFeatureRepository = editionFeatureRepository;
            UnitOfWorkManager = unitOfWorkManager;
        }

        protected IRepository<Edition> EditionRepository { get; }
        protected IRepository<EditionFeatureSetting, long> EditionFeatureRepository { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }

        public virtual IQueryable<Edition> Editions => EditionRepository.GetAll();

        public virtual Task<Edition> FindByIdAsync(int id)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => EditionRepository.FirstOrDefaultAsync(id));
        }

        public virtual async Task<Edition> GetByIdAsync(int id)
        {
            return await FindByIdAsync(id) ?? throw new EntityNotFoundException(typeof(Edition), id);
        }

        public virtual Task<Edition> FindByNameAsync(string name)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => EditionRepository.FirstOrDefaultAsync(e => e.Name == name));
        }

        public virtual Task CreateAsync(Edition edition)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await EditionRepository.InsertAsync(edition);
                await UnitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        /// <summary>Writes (or, with a null value, removes) the edition's row for a feature.</summary>
        public virtual Task SetFeatureValueAsync(int editionId, string featureName, string value)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var row = await EditionFeatureRepository.FirstOrDefaultAsync(f => f.EditionId == editionId && f.Name == featureName);
                if (value == null)
                {
                    if (row != null) await EditionFeatureRepository.DeleteAsync(row);
                }
                else if (row == null)
                {
                    await EditionFeatureRepository.InsertAsync(new EditionFeatureSetting(editionId, featureName, value));
                }
                else
                {
                    row.Value = value;
                    await EditionFeatureRepository.UpdateAsync(row);
                }

                await UnitOfWorkManager.Current.SaveChangesAsync();
            });
        }
    }
}
