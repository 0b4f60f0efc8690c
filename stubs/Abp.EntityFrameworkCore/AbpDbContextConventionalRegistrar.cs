// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using System;
using System.Linq;
using System.Reflection;
using Abp.Dependency;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.EntityFrameworkCore.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore
{
    /// <summary>
    /// On RegisterAssemblyByConvention: registers each AbpDbContext subclass (transient) and, for every entity
    /// exposed by its DbSet properties, IRepository&lt;TEntity, TKey&gt; (and IRepository&lt;TEntity&gt; for int keys) unless already registered.
    /// </summary>
    public class AbpDbContextConventionalRegistrar : IConventionalDependencyRegistrar
    {
        public void RegisterAssembly(IConventionalRegistrationContext context)
        {
            var dbContextTypes = context.Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition && typeof(AbpDbContext).IsAssignableFrom(t));

            foreach (var dbContextType in dbContextTypes)
            {
                context.IocManager.RegisterIfNot(dbContextType, DependencyLifeStyle.Transient);
                RegisterRepositories(context.IocManager, dbContextType);
            }
        }

        private static void RegisterRepositories(IIocManager iocManager, Type dbContextType)
        {
            var entityTypes = dbContextType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>))
                .Select(p => p.PropertyType.GetGenericArguments()[0])
                .Distinct();

            foreach (var entityType in entityTypes)
            {
                var entityInterface = entityType.GetInterfaces()
                    .FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEntity<>));
                if (entityInterface == null)
                {
                    continue;
                }

                var keyType = entityInterface.GetGenericArguments()[0];
                // The implementation is fixed to EfCoreRepositoryBase. An [AutoRepositoryTypes]
                // attribute on the DbContext, which ABP reads to pick other repository classes,
                // has no effect in this stub.
                iocManager.RegisterIfNot(
                    typeof(IRepository<,>).MakeGenericType(entityType, keyType),
                    typeof(EfCoreRepositoryBase<,,>).MakeGenericType(dbContextType, entityType, keyType),
                    DependencyLifeStyle.Transient);

                if (keyType == typeof(int))
                {
                    iocManager.RegisterIfNot(
                        typeof(IRepository<>).MakeGenericType(entityType),
                        typeof(EfCoreRepositoryBase<,>).MakeGenericType(dbContextType, entityType),
                        DependencyLifeStyle.Transient);
                }
            }
        }
    }
}
