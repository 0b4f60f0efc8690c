// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Linq;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Abp.Runtime.Session;
using Abp.Threading;

namespace Abp.Authorization
{
    /// <summary>
    /// A user holds a permission when one of the user's roles holds it (see AbpRoleManager.IsGrantedAsync).
    /// Without a signed-in user nothing is granted.
    /// </summary>
    public class PermissionChecker<TRole, TUser> : IPermissionChecker, ITransientDependency
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        public PermissionChecker(
            AbpRoleManager<TRole, TUser> roleManager,
            IRepository<UserRole, long> userRoleRepository,
            IUnitOfWorkManager unitOfWorkManager)
        {
            RoleManager = roleManager;
            UserRoleRepository = userRoleRepository;
            UnitOfWorkManager = unitOfWorkManager;
            AbpSession = NullAbpSession.Instance;
        }

        /// <summary>The current session (property-injected by ABP).</summary>
        public IAbpSession AbpSession { get; set; }

        protected AbpRoleManager<TRole, TUser> RoleManager { get; }
        protected IRepository<UserRole, long> UserRoleRepository { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }

        public virtual Task<bool> IsGrantedAsync(string permissionName)
        {
            return AbpSession.UserId.HasValue
                ? IsGrantedAsync(AbpSession.UserId.Value, permissionName)
                : Task.FromResult(false);
        }

        public virtual bool IsGranted(string permissionName)
        {
            return AsyncHelper.RunSync(() => IsGrantedAsync(permissionName));
        }

        /// <summary>
        /// user.TenantId is ignored. ABP switches the unit of work to that tenant before checking,
        /// while here the check runs without changing tenant.
        /// </summary>
        public virtual Task<bool> IsGrantedAsync(UserIdentifier user, string permissionName)
        {
            return IsGrantedAsync(user.UserId, permissionName);
        }

        public virtual bool IsGranted(UserIdentifier user, string permissionName)
        {
            return AsyncHelper.RunSync(() => IsGrantedAsync(user, permissionName));
        }

        /// <summary>
        /// Only role grants count here. ABP also applies grants and prohibitions set on the user,
        /// returns false for undefined permission names, and caches the result.
        /// </summary>
        public virtual Task<bool> IsGrantedAsync(long userId, string permissionName)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var roleIds = (await UserRoleRepository.GetAllListAsync(ur => ur.UserId == userId)).Select(ur => ur.RoleId).Distinct();
                foreach (var roleId in roleIds)
                {
                    var role = await RoleManager.FindByIdAsync(roleId.ToString());
                    if (role != null && await RoleManager.IsGrantedAsync(role, permissionName))
                    {
                        return true;
                    }
                }

                return false;
            });
        }
    }
}
