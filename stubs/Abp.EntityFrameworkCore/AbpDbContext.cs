// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;
using Abp.Domain.Uow;
using Abp.Runtime.Session;
using Abp.Timing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace Abp.EntityFrameworkCore
{
    /// <summary>DbContext that applies ABP's audit, tenant and soft-delete conventions.</summary>
    public abstract class AbpDbContext : DbContext
    {
        /// <summary>Set by the unit of work (and by IoC property injection).</summary>
        public IAbpSession AbpSession { get; set; } = NullAbpSession.Instance;

        /// <summary>Property-injected; lets IUnitOfWork.DisableFilter(AbpDataFilters.SoftDelete) switch the soft-delete filter off.</summary>
        public ICurrentUnitOfWorkProvider CurrentUnitOfWorkProvider { get; set; }

        protected virtual bool IsSoftDeleteFilterEnabled =>
            CurrentUnitOfWorkProvider?.Current?.IsFilterEnabled(AbpDataFilters.SoftDelete) ?? true;

        protected AbpDbContext(DbContextOptions options) : base(options)
        {
        }

        /// <summary>
        /// This stub sets up only the soft-delete filter; ABP's own AbpDbContext also adds query
        /// filters that limit IMustHaveTenant and IMayHaveTenant entities to the current tenant.
        /// </summary>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            foreach (var entityType in modelBuilder.Model.GetEntityTypes().ToList())
            {
                if (entityType.BaseType != null || entityType.IsOwned() || entityType.ClrType == null ||
                    !typeof(ISoftDelete).IsAssignableFrom(entityType.ClrType))
                {
                    continue;
                }

                // e => !this.IsSoftDeleteFilterEnabled || !e.IsDeleted  (EF re-reads the context member per query)
                var e = Expression.Parameter(entityType.ClrType, "e");
                var filterOn = Expression.Property(Expression.Constant(this), nameof(IsSoftDeleteFilterEnabled));
                var notDeleted = Expression.Not(Expression.Property(
                    Expression.Convert(e, typeof(ISoftDelete)), nameof(ISoftDelete.IsDeleted)));
                var body = Expression.OrElse(Expression.Not(filterOn), notDeleted);
                modelBuilder.Entity(entityType.ClrType).HasQueryFilter(Expression.Lambda(body, e));
            }
        }

        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            ApplyAbpConcepts();
            return base.SaveChanges(acceptAllChangesOnSuccess);
        }

        public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
        {
            ApplyAbpConcepts();
            return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
        }

        protected virtual void ApplyAbpConcepts()
        {
            ChangeTracker.DetectChanges();
            var session = AbpSession ?? NullAbpSession.Instance;
            var userId = session.UserId;

            foreach (var entry in ChangeTracker.Entries().ToList())
            {
                switch (entry.State)
                {
                    case EntityState.Added:
                        ApplyForAdded(entry.Entity, userId, session.TenantId);
                        break;
                    case EntityState.Modified:
                        ApplyForModified(entry, userId);
                        break;
                    case EntityState.Deleted:
                        ApplyForDeleted(entry, userId);
                        break;
                }
            }
        }

        protected virtual void ApplyForAdded(object entity, long? userId, int? tenantId)
        {
            if (entity is IHasCreationTime hasCreationTime && hasCreationTime.CreationTime == default)
            {
                hasCreationTime.CreationTime = Clock.Now;
            }

            if (entity is ICreationAudited creationAudited && creationAudited.CreatorUserId == null)
            {
                creationAudited.CreatorUserId = userId;
            }

            // When the session has no tenant, this stub keeps a TenantId of 0. ABP's own
            // AbpDbContext throws an AbpException for such an IMustHaveTenant entity instead.
            if (entity is IMustHaveTenant mustHaveTenant && mustHaveTenant.TenantId == 0 && tenantId.HasValue)
            {
                mustHaveTenant.TenantId = tenantId.Value;
            }

            if (entity is IMayHaveTenant mayHaveTenant && mayHaveTenant.TenantId == null)
            {
                mayHaveTenant.TenantId = tenantId;
            }
        }

        protected virtual void ApplyForModified(EntityEntry entry, long? userId)
        {
            // An update from a freshly mapped instance must not overwrite the creation audit columns.
            if (entry.Entity is IHasCreationTime)
            {
                KeepOriginal(entry, nameof(IHasCreationTime.CreationTime));
            }

            if (entry.Entity is ICreationAudited)
            {
                KeepOriginal(entry, nameof(ICreationAudited.CreatorUserId));
            }

            if (entry.Entity is IHasModificationTime hasModificationTime)
            {
                hasModificationTime.LastModificationTime = Clock.Now;
            }

            if (entry.Entity is IModificationAudited modificationAudited)
            {
                modificationAudited.LastModifierUserId = userId;
            }
        }

        protected virtual void ApplyForDeleted(EntityEntry entry, long? userId)
        {
            if (!(entry.Entity is ISoftDelete softDelete))
            {
                return;
            }

            // Turn the delete into an update of the deletion columns only.
            entry.State = EntityState.Unchanged;
            softDelete.IsDeleted = true;

            if (entry.Entity is IHasDeletionTime hasDeletionTime && hasDeletionTime.DeletionTime == null)
            {
                hasDeletionTime.DeletionTime = Clock.Now;
            }

            if (entry.Entity is IDeletionAudited deletionAudited && deletionAudited.DeleterUserId == null)
            {
                deletionAudited.DeleterUserId = userId;
            }

            entry.DetectChanges();
        }

        private static void KeepOriginal(EntityEntry entry, string propertyName)
        {
            var property = entry.Metadata.FindProperty(propertyName);
            if (property == null)
            {
                return;
            }

            // Only an empty value (a freshly mapped instance) is restored: a record's CreationTime
            // is its punch time, which editing the record changes.
            var propertyEntry = entry.Property(propertyName);
            if (propertyEntry.IsModified && (propertyEntry.CurrentValue == null || propertyEntry.CurrentValue.Equals(default(DateTime))))
            {
                propertyEntry.CurrentValue = propertyEntry.OriginalValue;
                propertyEntry.IsModified = false;
            }
        }
    }
}
