// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Dependency;
using Abp.Domain.Uow;
using Abp.EntityFrameworkCore.Configuration;
using Castle.MicroKernel;
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore.Uow
{
    /// <summary>
    /// ABP unit of work over EF Core: one DbContext per DbContext type, all saved on SaveChanges and on completion.
    /// No database transaction is opened; each SaveChanges is atomic on its own.
    /// </summary>
    public class EfCoreUnitOfWork : UnitOfWorkBase
    {
        /// <summary>
        /// Contexts are keyed by type alone, so two connection strings for one DbContext type in a
        /// unit of work share the first context. ABP keys them by type and connection string.
        /// </summary>
        private readonly Dictionary<Type, DbContext> _activeDbContexts = new Dictionary<Type, DbContext>();
        private readonly IIocManager _iocManager;
        private readonly IAbpEfCoreConfiguration _efCoreConfiguration;

        public EfCoreUnitOfWork(
            IIocManager iocManager,
            IAbpEfCoreConfiguration efCoreConfiguration,
            IConnectionStringResolver connectionStringResolver,
            IUnitOfWorkDefaultOptions defaultOptions,
            IUnitOfWorkFilterExecuter filterExecuter)
            : base(connectionStringResolver, defaultOptions, filterExecuter)
        {
            _iocManager = iocManager;
            _efCoreConfiguration = efCoreConfiguration;
        }

        public IReadOnlyList<DbContext> GetAllActiveDbContexts()
        {
            return _activeDbContexts.Values.ToList();
        }

        public virtual TDbContext GetOrCreateDbContext<TDbContext>()
            where TDbContext : DbContext
        {
            if (_activeDbContexts.TryGetValue(typeof(TDbContext), out var existing))
            {
                return (TDbContext)existing;
            }

            if (!_iocManager.IsRegistered(typeof(TDbContext)))
            {
                throw new AbpException(
                    typeof(TDbContext).FullName + " is not registered: call IocManager.RegisterAssemblyByConvention on its assembly " +
                    "from a module that depends on AbpEntityFrameworkCoreModule.");
            }

            var args = new ConnectionStringResolveArgs { ["DbContextType"] = typeof(TDbContext) };
            var options = _efCoreConfiguration.BuildDbContextOptions<TDbContext>(ResolveConnectionString(args));
            var dbContext = _iocManager.IocContainer.Resolve<TDbContext>(
                new Arguments().AddTyped(typeof(DbContextOptions<TDbContext>), options));

            if (dbContext is AbpDbContext abpDbContext)
            {
                abpDbContext.AbpSession = AbpSession;
            }

            _activeDbContexts[typeof(TDbContext)] = dbContext;
            return dbContext;
        }

        public override void SaveChanges()
        {
            foreach (var dbContext in GetAllActiveDbContexts())
            {
                dbContext.SaveChanges();
            }
        }

        public override async Task SaveChangesAsync()
        {
            foreach (var dbContext in GetAllActiveDbContexts())
            {
                await dbContext.SaveChangesAsync();
            }
        }

        /// <summary>
        /// ABP also commits its database transaction here. With none opened, completion only saves
        /// each active context.
        /// </summary>
        protected override void CompleteUow()
        {
            SaveChanges();
        }

        protected override Task CompleteUowAsync()
        {
            return SaveChangesAsync();
        }

        protected override void DisposeUow()
        {
            foreach (var dbContext in GetAllActiveDbContexts())
            {
                // Releasing a transient through Windsor disposes it and drops Windsor's reference.
                _iocManager.Release(dbContext);
            }

            _activeDbContexts.Clear();
        }
    }
}
