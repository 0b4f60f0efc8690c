// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using Abp.MultiTenancy;

namespace Abp.Authorization.Roles
{
    /// <summary>A role that exists by configuration; it may grant every permission unless a row says otherwise.</summary>
    public class StaticRoleDefinition
    {
        public StaticRoleDefinition(string roleName, MultiTenancySides side, bool grantAllPermissionsByDefault = false)
        {
            RoleName = roleName;
            Side = side;
            GrantAllPermissionsByDefault = grantAllPermissionsByDefault;
        }

        public string RoleName { get; }
        public MultiTenancySides Side { get; }
        public bool GrantAllPermissionsByDefault { get; }
    }
}
