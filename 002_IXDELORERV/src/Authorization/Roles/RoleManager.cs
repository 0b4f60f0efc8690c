/*
 * Binds ABP's role manager to this application's Role and User types. Each dependency is passed
 * straight to the base, so the role store, validators, name normalizer, permission manager and
 * static-role configuration decide how roles are created, validated and granted permissions. The
 * class adds no behavior of its own.
 */
using System.Collections.Generic;
using Abp.Authorization;
using Abp.Authorization.Roles;
using Abp.Zero.Configuration;
using IXDELOR.ERV.Authorization.Users;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;

namespace IXDELOR.ERV.Authorization.Roles
{
    public class RoleManager : AbpRoleManager<Role, User>
    {
        public RoleManager(
            RoleStore store,
            IEnumerable<IRoleValidator<Role>> roleValidators,
            ILookupNormalizer keyNormalizer,
            IdentityErrorDescriber errors,
            ILogger<RoleManager<Role>> logger,
            IPermissionManager permissionManager,
            IRoleManagementConfig roleManagementConfig)
            : base(store, roleValidators, keyNormalizer, errors, logger, permissionManager, roleManagementConfig)
        {
        }
    }
}
