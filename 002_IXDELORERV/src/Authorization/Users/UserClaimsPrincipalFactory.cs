/*
 * Builds the signed-in user's claims principal through ABP's factory, bound to this application's
 * User and Role types and their managers, and adds no claims of its own.
 */
using Abp.Authorization.Users;
using IXDELOR.ERV.Authorization.Roles;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Options;

namespace IXDELOR.ERV.Authorization.Users
{
    public class UserClaimsPrincipalFactory : AbpUserClaimsPrincipalFactory<User, Role>
    {
        public UserClaimsPrincipalFactory(UserManager userManager, RoleManager roleManager, IOptions<IdentityOptions> optionsAccessor)
            : base(userManager, roleManager, optionsAccessor)
        {
        }
    }
}
