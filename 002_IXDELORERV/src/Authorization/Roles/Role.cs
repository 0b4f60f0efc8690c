/*
 * The application's role entity: ABP's role bound to this User type. The second constructor sets
 * the tenant, name and display name.
 */
using Abp.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.Authorization.Roles
{
    public class Role : AbpRole<User>
    {
        public Role()
        {
        }

        public Role(int? tenantId, string name, string displayName)
            : base(tenantId, name, displayName)
        {
        }
    }
}
