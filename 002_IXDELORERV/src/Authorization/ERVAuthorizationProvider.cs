using Abp.Authorization;
using Abp.Localization;

namespace IXDELOR.ERV.Authorization
{
    /// <summary>
    /// Defines the application's permissions, for host and tenant alike; each display name is the ERV key
    /// "Permission_" + the constant's name.
    /// </summary>
    public class ERVAuthorizationProvider : AuthorizationProvider
    {
        public override void SetPermissions(IPermissionDefinitionContext context)
        {
            context.CreatePermission(PermissionNames.Pages_Users, L("Permission_Pages_Users"));
            context.CreatePermission(PermissionNames.Pages_Roles, L("Permission_Pages_Roles"));
            context.CreatePermission(PermissionNames.Pages_Tenants, L("Permission_Pages_Tenants"));
            context.CreatePermission(PermissionNames.Pages_Devices, L("Permission_Pages_Devices"));
        }

        private static ILocalizableString L(string name)
        {
            return new LocalizableString(name, ERVConsts.LocalizationSourceName);
        }
    }
}
