/*
 * Permission name constants shared by ERVAuthorizationProvider and the services' AbpAuthorize
 * attributes.
 */
namespace IXDELOR.ERV.Authorization
{
    public static class PermissionNames
    {
        public const string Pages_Users = "Pages.Users";

        public const string Pages_Roles = "Pages.Roles";

        public const string Pages_Tenants = "Pages.Tenants";

        public const string Pages_Devices = "Pages.Devices";
    }
}
