// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Authorization.Users;
using Abp.Domain.Entities;
using Abp.Domain.Services;
using Abp.Zero.Configuration;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;

namespace Abp.Authorization.Roles
{
    /// <summary>
    /// ASP.NET Core Identity's RoleManager over AbpRoleStore, plus permissions. A role holds a permission when
    /// its row says IsGranted; with no row, when it is a static role configured to grant all by default.
    /// </summary>
    public class AbpRoleManager<TRole, TUser> : RoleManager<TRole>, IDomainService
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpRoleManager(
            AbpRoleStore<TRole, TUser> store,
            IEnumerable<IRoleValidator<TRole>> roleValidators,
            ILookupNormalizer keyNormalizer,
            IdentityErrorDescriber errors,
            ILogger<RoleManager<TRole>> logger,
            IPermissionManager permissionManager,
            IRoleManagementConfig roleManagementConfig)
            : base(store, roleValidators, keyNormalizer, errors, logger)
        {
            AbpStore = store;
            PermissionManager = permissionManager;
            RoleManagementConfig = roleManagementConfig;
        }

        protected AbpRoleStore<TRole, TUser> AbpStore { get; }
        protected IPermissionManager PermissionManager { get; }
        protected IRoleManagementConfig RoleManagementConfig { get; }

        public virtual async Task<TRole> GetRoleByIdAsync(int roleId)
        {
            return await FindByIdAsync(roleId.ToString()) ?? throw new EntityNotFoundException(typeof(TRole), roleId);
        }

        public override async Task<IdentityResult> DeleteAsync(TRole role)
        {
            if (role.IsStatic)
            {
                return IdentityResult.Failed(new IdentityError { Code = "CanNotDeleteStaticRole", Description = "Can not delete a static role: " + role.Name });
            }

            return await base.DeleteAsync(role);
        }

        /// <summary>True for a static role whose StaticRoleDefinition grants all permissions by default.</summary>
        public virtual bool IsGrantedAllByDefault(TRole role)
        {
            return role.IsStatic && RoleManagementConfig.StaticRoles.Any(r => r.RoleName == role.Name && r.GrantAllPermissionsByDefault);
        }

        public virtual async Task<bool> IsGrantedAsync(TRole role, string permissionName)
        {
            if (PermissionManager.GetPermissionOrNull(permissionName) == null)
            {
                return false;
            }

            var row = (await AbpStore.GetPermissionsAsync(role.Id)).FirstOrDefault(p => p.Name == permissionName);
            return row?.IsGranted ?? IsGrantedAllByDefault(role);
        }

        public virtual async Task<IReadOnlyList<Permission>> GetGrantedPermissionsAsync(TRole role)
        {
            var rows = await AbpStore.GetPermissionsAsync(role.Id);
            var byDefault = IsGrantedAllByDefault(role);
            return PermissionManager.GetAllPermissions(false)
                .Where(p => rows.FirstOrDefault(r => r.Name == p.Name)?.IsGranted ?? byDefault)
                .ToList();
        }

        /// <summary>
        /// Makes the given permissions exactly the granted ones: a granted row for each of them; for the
        /// others, a refusing row where the role would grant by default, else no row.
        /// </summary>
        public virtual Task SetGrantedPermissionsAsync(TRole role, IEnumerable<Permission> permissions)
        {
            var granted = new HashSet<string>(permissions.Select(p => p.Name));
            var byDefault = IsGrantedAllByDefault(role);
            var rows = PermissionManager.GetAllPermissions(false).ToDictionary(
                p => p.Name,
                p => granted.Contains(p.Name) ? true : byDefault ? false : (bool?)null);
            return AbpStore.SetPermissionsAsync(role, rows);
        }
    }
}
