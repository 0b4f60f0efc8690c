using Abp.Authorization.Roles;
using Abp.Zero.Configuration;

namespace IXDELOR.ERV.Authorization.Roles
{
    public static class AppRoleConfig
    {
        /// <summary>The Admin role is static and holds every permission unless a permission row withholds it.</summary>
        public static void Configure(IRoleManagementConfig roleManagementConfig)
        {
            roleManagementConfig.StaticRoles.Add(
                new StaticRoleDefinition(StaticRoleNames.Host.Admin, grantAllPermissionsByDefault: true));

            roleManagementConfig.StaticRoles.Add(
                new StaticRoleDefinition(StaticRoleNames.Tenants.Admin, grantAllPermissionsByDefault: true));
        }
    }
}
