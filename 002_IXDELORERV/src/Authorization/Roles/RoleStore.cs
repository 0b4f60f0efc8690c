/*
 * Plugs this application's Role and User types into ABP's role store, passing the role, user-role
 * and role-permission repositories and the unit-of-work manager straight to the base class.
 */
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Authorization.Roles
{
    public class RoleStore : AbpRoleStore<Role, User>
    {
        public RoleStore(
            IRepository<Role> roleRepository,
            IRepository<UserRole, long> userRoleRepository,
            IRepository<RolePermissionSetting, long> rolePermissionSettingRepository,
            IUnitOfWorkManager unitOfWorkManager)
            : base(roleRepository, userRoleRepository, rolePermissionSettingRepository, unitOfWorkManager)
        {
        }
    }
}
