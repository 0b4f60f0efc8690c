/*
 * Plugs ERVDbContext into ABP's EF Core setup on SQLite. After every module has initialized, it
 * brings the database schema up to date and seeds it, both inside one unit of work.
 */
using Abp.Domain.Uow;
using Abp.EntityFrameworkCore;
using Abp.EntityFrameworkCore.Configuration;
using Abp.Modules;
using Abp.Reflection.Extensions;
using IXDELOR.ERV.EntityFrameworkCore.Seed;
using Microsoft.EntityFrameworkCore;

namespace IXDELOR.ERV.EntityFrameworkCore
{
    /// <summary>
    /// Registers ERVDbContext on SQLite with the connection string named
    /// ERVConsts.ConnectionStringName; at start it migrates the database and seeds it.
    /// </summary>
    [DependsOn(
        typeof(ERVCoreModule),
        typeof(AbpEntityFrameworkCoreModule))]
    public class ERVEntityFrameworkModule : AbpModule
    {
        public override void PreInitialize()
        {
            Configuration.Modules.AbpEfCore().AddDbContext<ERVDbContext>(options =>
            {
                // The lambda runs when a context is built, so it reads whatever connection string
                // is configured by then, not at PreInitialize.
                options.DbContextOptions.UseSqlite(options.ConnectionString);
            });
        }

        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(typeof(ERVEntityFrameworkModule).GetAssembly());
        }

        public override void PostInitialize()
        {
            // GetDbContext needs a current unit of work, so the context is resolved inside Begin
            // and Migrate and Seed share it.
            using (var uow = IocManager.Resolve<IUnitOfWorkManager>().Begin())
            {
                var context = IocManager.Resolve<IDbContextProvider<ERVDbContext>>().GetDbContext();

                // Migrate has to come before Seed, because the seed queries tables the migrations
                // create. Only pending migrations are applied, so a restart migrates nothing new.
                context.Database.Migrate();
                IocManager.Resolve<SeedHelper>().Seed(context);

                // Without Complete, leaving the using block discards the unit of work's pending
                // work.
                uow.Complete();
            }
        }
    }
}
