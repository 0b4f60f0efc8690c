// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using Abp.Dependency;
using Abp.Domain.Uow;
using Abp.EntityFrameworkCore.Configuration;
using Abp.EntityFrameworkCore.Uow;
using Abp.Modules;
using Castle.MicroKernel.Registration;

namespace Abp.EntityFrameworkCore
{
    /// <summary>Wires EF Core into ABP: configuration, unit of work, DbContext provider, DbContexts and their repositories.</summary>
    [DependsOn(typeof(AbpKernelModule))]
    public class AbpEntityFrameworkCoreModule : AbpModule
    {
        public override void PreInitialize()
        {
            IocManager.Register<IAbpEfCoreConfiguration, AbpEfCoreConfiguration>();
            IocManager.AddConventionalRegistrar(new AbpDbContextConventionalRegistrar());
        }

        public override void Initialize()
        {
            IocManager.Register<IUnitOfWork, EfCoreUnitOfWork>(DependencyLifeStyle.Transient);
            IocManager.IocContainer.Register(
                Component.For(typeof(IDbContextProvider<>))
                    .ImplementedBy(typeof(UnitOfWorkDbContextProvider<>))
                    .LifestyleTransient());
        }
    }
}
