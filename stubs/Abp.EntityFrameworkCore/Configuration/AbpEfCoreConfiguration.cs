// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using System;
using System.Collections.Generic;
using Abp.Configuration.Startup;
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore.Configuration
{
    /// <summary>What a module's configure action receives for one DbContext type.</summary>
    public class AbpDbContextConfiguration<TDbContext>
        where TDbContext : DbContext
    {
        /// <summary>
        /// ABP's configuration also offers an ExistingConnection for reusing an open connection.
        /// This stub has only ConnectionString, so a configure action can build options from the
        /// string alone.
        /// </summary>
        public string ConnectionString { get; internal set; }

        public DbContextOptionsBuilder<TDbContext> DbContextOptions { get; }

        public AbpDbContextConfiguration(string connectionString)
        {
            ConnectionString = connectionString;
            DbContextOptions = new DbContextOptionsBuilder<TDbContext>();
        }
    }

    /// <summary>Reached through Configuration.Modules.AbpEfCore().</summary>
    public interface IAbpEfCoreConfiguration
    {
        void AddDbContext<TDbContext>(Action<AbpDbContextConfiguration<TDbContext>> action)
            where TDbContext : DbContext;

        /// <summary>Runs the action registered for TDbContext on a fresh options builder.</summary>
        DbContextOptions<TDbContext> BuildDbContextOptions<TDbContext>(string connectionString)
            where TDbContext : DbContext;
    }

    public class AbpEfCoreConfiguration : IAbpEfCoreConfiguration
    {
        private readonly Dictionary<Type, object> _actions = new Dictionary<Type, object>();

        public void AddDbContext<TDbContext>(Action<AbpDbContextConfiguration<TDbContext>> action)
            where TDbContext : DbContext
        {
            _actions[typeof(TDbContext)] = action ?? throw new ArgumentNullException(nameof(action));
        }

        public DbContextOptions<TDbContext> BuildDbContextOptions<TDbContext>(string connectionString)
            where TDbContext : DbContext
        {
            if (!_actions.TryGetValue(typeof(TDbContext), out var action))
            {
                throw new AbpException(
                    "No configuration for " + typeof(TDbContext).FullName + ". Call Configuration.Modules.AbpEfCore().AddDbContext<" +
                    typeof(TDbContext).Name + ">(...) in a module's PreInitialize.");
            }

            var configuration = new AbpDbContextConfiguration<TDbContext>(connectionString);
            ((Action<AbpDbContextConfiguration<TDbContext>>)action)(configuration);
            return configuration.DbContextOptions.Options;
        }
    }

    public static class AbpEfCoreConfigurationExtensions
    {
        public static IAbpEfCoreConfiguration AbpEfCore(this IModuleConfigurations configurations)
        {
            return configurations.AbpConfiguration.Get<IAbpEfCoreConfiguration>();
        }
    }
}
