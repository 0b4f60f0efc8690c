/*
 * Checks permissions for this application's Role and User types by handing ABP's checker the role
 * manager, the user-role repository and the unit-of-work manager.
 */
using Abp.Authorization;
using Abp.Authorization.Users;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Authorization
{
    public class PermissionChecker : PermissionChecker<Role, User>
    {
        public PermissionChecker(RoleManager roleManager, IRepository<UserRole, long> userRoleRepository, IUnitOfWorkManager unitOfWorkManager)
            : base(roleManager, userRoleRepository, unitOfWorkManager)
        {
        }
    }
}
