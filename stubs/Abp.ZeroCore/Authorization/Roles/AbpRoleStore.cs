// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Abp.Authorization.Users;
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Microsoft.AspNetCore.Identity;

namespace Abp.Authorization.Roles
{
    /// <summary>ASP.NET Core Identity role store over IRepository; each call runs in (or joins) an ABP unit of work.</summary>
    public class AbpRoleStore<TRole, TUser> : IRoleStore<TRole>, IQueryableRoleStore<TRole>, ITransientDependency
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpRoleStore(
            IRepository<TRole> roleRepository,
            IRepository<UserRole, long> userRoleRepository,
            IRepository<RolePermissionSetting, long> rolePermissionSettingRepository,
            IUnitOfWorkManager unitOfWorkManager)
        {
            RoleRepository = roleRepository;
            UserRoleRepository = userRoleRepository;
            RolePermissionSettingRepository = rolePermissionSettingRepository;
            UnitOfWorkManager = unitOfWorkManager;
        }

        protected IRepository<TRole> RoleRepository { get; }
        protected IRepository<UserRole, long> UserRoleRepository { get; }
        protected IRepository<RolePermissionSetting, long> RolePermissionSettingRepository { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }

        public virtual IQueryable<TRole> Roles => RoleRepository.GetAll();

        /// <summary>
        /// In this stub, every method below that takes a cancellation token ignores it, and none
        /// checks the role argument for null. A cancelled token does not stop the call, and a null
        /// role fails only where a member is read. ABP's role store calls
        /// ThrowIfCancellationRequested and Check.NotNull first, so it throws
        /// OperationCanceledException or ArgumentNullException.
        /// </summary>
        public virtual Task<IdentityResult> CreateAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await RoleRepository.InsertAsync(role);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        public virtual Task<IdentityResult> UpdateAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await RoleRepository.UpdateAsync(role);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        /// <summary>Deletes the role and its users' membership rows.</summary>
        public virtual Task<IdentityResult> DeleteAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await UserRoleRepository.DeleteAsync(ur => ur.RoleId == role.Id);
                await RoleRepository.DeleteAsync(role);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        public virtual Task<string> GetRoleIdAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(role.Id.ToString());
        }

        public virtual Task<string> GetRoleNameAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(role.Name);
        }

        public virtual Task SetRoleNameAsync(TRole role, string roleName, CancellationToken cancellationToken = default)
        {
            role.Name = roleName;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetNormalizedRoleNameAsync(TRole role, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(role.NormalizedName);
        }

        public virtual Task SetNormalizedRoleNameAsync(TRole role, string normalizedName, CancellationToken cancellationToken = default)
        {
            role.NormalizedName = normalizedName;
            return Task.CompletedTask;
        }

        public virtual Task<TRole> FindByIdAsync(string roleId, CancellationToken cancellationToken = default)
        {
            return int.TryParse(roleId, out var id)
                ? UnitOfWorkManager.WithUnitOfWorkAsync(() => RoleRepository.FirstOrDefaultAsync(id))
                : Task.FromResult<TRole>(null);
        }

        public virtual Task<TRole> FindByNameAsync(string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => RoleRepository.FirstOrDefaultAsync(r => r.NormalizedName == normalizedRoleName));
        }

        public virtual Task<List<RolePermissionSetting>> GetPermissionsAsync(int roleId)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => RolePermissionSettingRepository.GetAllListAsync(p => p.RoleId == roleId));
        }

        /// <summary>
        /// Writes the role's permission rows: for each name, true/false stores a row with that IsGranted,
        /// null removes the row.
        /// </summary>
        public virtual Task SetPermissionsAsync(TRole role, IDictionary<string, bool?> permissions)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var rows = await RolePermissionSettingRepository.GetAllListAsync(p => p.RoleId == role.Id);
                foreach (var permission in permissions)
                {
                    var row = rows.FirstOrDefault(p => p.Name == permission.Key);
                    if (permission.Value == null)
                    {
                        if (row != null)
                        {
                            await RolePermissionSettingRepository.DeleteAsync(row);
                            role.Permissions?.Remove(row);
                        }
                    }
                    else if (row == null)
                    {
                        row = new RolePermissionSetting { TenantId = role.TenantId, RoleId = role.Id, Name = permission.Key, IsGranted = permission.Value.Value };
                        await RolePermissionSettingRepository.InsertAsync(row);
                    }
                    else if (row.IsGranted != permission.Value.Value)
                    {
                        row.IsGranted = permission.Value.Value;
                        await RolePermissionSettingRepository.UpdateAsync(row);
                    }
                }

                await UnitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        public virtual void Dispose()
        {
        }
    }
}
