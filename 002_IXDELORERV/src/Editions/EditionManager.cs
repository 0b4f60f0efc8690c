using Abp.Application.Editions;
using Abp.Application.Features;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;

namespace IXDELOR.ERV.Editions
{
    public class EditionManager : AbpEditionManager
    {
        public const string DefaultEditionName = "Standard";

        public EditionManager(
            IRepository<Edition> editionRepository,
            IRepository<EditionFeatureSetting, long> editionFeatureRepository,
            IUnitOfWorkManager unitOfWorkManager)
            : base(editionRepository, editionFeatureRepository, unitOfWorkManager)
        {
        }
    }
}
