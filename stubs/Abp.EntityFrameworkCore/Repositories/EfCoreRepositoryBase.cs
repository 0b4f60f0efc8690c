// Stands in for the unserved package Abp.EntityFrameworkCore (written from the project's needs).
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Microsoft.EntityFrameworkCore;

namespace Abp.EntityFrameworkCore.Repositories
{
    /// <summary>IRepository over the DbContext of the current unit of work.</summary>
    public class EfCoreRepositoryBase<TDbContext, TEntity, TPrimaryKey> : AbpRepositoryBase<TEntity, TPrimaryKey>
        where TEntity : class, IEntity<TPrimaryKey>
        where TDbContext : DbContext
    {
        private readonly IDbContextProvider<TDbContext> _dbContextProvider;

        public EfCoreRepositoryBase(IDbContextProvider<TDbContext> dbContextProvider)
        {
            _dbContextProvider = dbContextProvider;
        }

        public virtual TDbContext Context => _dbContextProvider.GetDbContext();

        public virtual DbSet<TEntity> Table => Context.Set<TEntity>();

        public override IQueryable<TEntity> GetAll()
        {
            return Table;
        }

        public override Task<IQueryable<TEntity>> GetAllAsync()
        {
            return Task.FromResult(GetAll());
        }

        public override IQueryable<TEntity> GetAllIncluding(params Expression<Func<TEntity, object>>[] propertySelectors)
        {
            var query = GetAll();
            foreach (var propertySelector in propertySelectors ?? Array.Empty<Expression<Func<TEntity, object>>>())
            {
                query = query.Include(propertySelector);
            }

            return query;
        }

        public override TEntity Insert(TEntity entity)
        {
            return Table.Add(entity).Entity;
        }

        public override TPrimaryKey InsertAndGetId(TEntity entity)
        {
            entity = Insert(entity);
            if (entity.IsTransient())
            {
                Context.SaveChanges();
            }

            return entity.Id;
        }

        public override TEntity Update(TEntity entity)
        {
            return AttachForUpdate(entity);
        }

        public override void Delete(TEntity entity)
        {
            var tracked = Table.Local.FindEntry(entity.Id);
            Table.Remove(tracked != null ? tracked.Entity : entity);
        }

        public override void Delete(TPrimaryKey id)
        {
            var entity = Table.Local.FindEntry(id)?.Entity ?? FirstOrDefault(id);
            if (entity != null)
            {
                Delete(entity);
            }
        }

        /// <summary>
        /// Marks the entity as modified. When another instance with the same key is already tracked
        /// (typical for a DTO mapped onto a new entity), its values are copied onto the tracked one.
        /// </summary>
        protected virtual TEntity AttachForUpdate(TEntity entity)
        {
            var entry = Context.Entry(entity);
            // An entity that is already tracked keeps its state (Unchanged, Added or Deleted), and
            // its edits rely on change detection at save. ABP's Update sets every updated entity
            // to Modified.
            if (entry.State != EntityState.Detached)
            {
                return entity;
            }

            var tracked = Table.Local.FindEntry(entity.Id);
            // ABP attaches the given instance, so EF Core throws when another instance with this
            // key is tracked. This stub returns the tracked instance instead.
            if (tracked != null)
            {
                tracked.CurrentValues.SetValues(entity);
                return tracked.Entity;
            }

            Table.Attach(entity).State = EntityState.Modified;
            return entity;
        }
    }

    public class EfCoreRepositoryBase<TDbContext, TEntity> : EfCoreRepositoryBase<TDbContext, TEntity, int>, IRepository<TEntity>
        where TEntity : class, IEntity<int>
        where TDbContext : DbContext
    {
        public EfCoreRepositoryBase(IDbContextProvider<TDbContext> dbContextProvider)
            : base(dbContextProvider)
        {
        }
    }
}
