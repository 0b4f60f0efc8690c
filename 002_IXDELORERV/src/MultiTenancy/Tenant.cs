/*
 * A tenant entity tied to this application's User type, with a parameterless constructor and a
 * name-setting constructor.
 */
using Abp.MultiTenancy;
using IXDELOR.ERV.Authorization.Users;

namespace IXDELOR.ERV.MultiTenancy
{
    public class Tenant : AbpTenant<User>
    {
        public Tenant()
            :base()
        {
        }

        public Tenant(string tenancyName, string name):base(tenancyName, name)
        {
        }
    }
}
