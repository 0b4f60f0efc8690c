/*
 * Binds ABP's user store to this application's User and Role types, handing the user, role and
 * user-role repositories and the unit-of-work manager to the base class.
 */
using Abp.Authorization.Users;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using IXDELOR.ERV.Authorization.Roles;

namespace IXDELOR.ERV.Authorization.Users
{
    public class UserStore : AbpUserStore<Role, User>
    {
        public UserStore(
            IRepository<User, long> userRepository,
            IRepository<Role> roleRepository,
            IRepository<UserRole, long> userRoleRepository,
            IUnitOfWorkManager unitOfWorkManager)
            : base(userRepository, roleRepository, userRoleRepository, unitOfWorkManager)
        {
        }
    }
}
