// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using Abp.Domain.Uow;
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore.Uow
{
    /// <summary>Gives the DbContext that the current EfCoreUnitOfWork holds for TDbContext.</summary>
    public class UnitOfWorkDbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
        where TDbContext : DbContext
    {
        private readonly IUnitOfWorkManager _unitOfWorkManager;

        public UnitOfWorkDbContextProvider(IUnitOfWorkManager unitOfWorkManager)
        {
            _unitOfWorkManager = unitOfWorkManager;
        }

        public TDbContext GetDbContext()
        {
            var current = _unitOfWorkManager.Current;
            if (current == null)
            {
                throw new AbpException(
                    "No unit of work is active, so there is no " + typeof(TDbContext).Name +
                    ". Use IUnitOfWorkManager.Begin(), [UnitOfWork], or call from an application service or repository method.");
            }

            if (!(current is EfCoreUnitOfWork efCoreUnitOfWork))
            {
                throw new AbpException(
                    "The current unit of work is " + current.GetType().FullName + ", not " + nameof(EfCoreUnitOfWork) +
                    ". Is AbpEntityFrameworkCoreModule among the module dependencies?");
            }

            return efCoreUnitOfWork.GetOrCreateDbContext<TDbContext>();
        }
    }
}
