// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
namespace Abp.Authorization.Roles
{
    /// <summary>A role that exists by configuration; it may grant every permission unless a row says otherwise.</summary>
    public class StaticRoleDefinition
    {
        public StaticRoleDefinition(string roleName, bool grantAllPermissionsByDefault = false)
        {
            RoleName = roleName;
            GrantAllPermissionsByDefault = grantAllPermissionsByDefault;
        }

        public string RoleName { get; }
        public bool GrantAllPermissionsByDefault { get; }
    }
}
