// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Globalization;
using System.Security.Claims;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Dependency;
using Abp.Runtime.Security;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Options;

namespace Abp.Authorization.Users
{
    /// <summary>
    /// Identity's claims: NameIdentifier = user id (read by ABP's ClaimsAbpSession), name, e-mail, security
    /// stamp, role names; plus AbpClaimTypes.TenantId when the user has a tenant.
    /// </summary>
    public class AbpUserClaimsPrincipalFactory<TUser, TRole> : UserClaimsPrincipalFactory<TUser, TRole>, ITransientDependency
        where TUser : AbpUser<TUser>
        where TRole : AbpRole<TUser>
    {
        public AbpUserClaimsPrincipalFactory(
            AbpUserManager<TRole, TUser> userManager,
            AbpRoleManager<TRole, TUser> roleManager,
            IOptions<IdentityOptions> optionsAccessor)
            : base(userManager, roleManager, optionsAccessor)
        {
        }

        protected override async Task<ClaimsIdentity> GenerateClaimsAsync(TUser user)
        {
            var identity = await base.GenerateClaimsAsync(user);
            if (user.TenantId.HasValue)
            {
                identity.AddClaim(new Claim(AbpClaimTypes.TenantId, user.TenantId.Value.ToString(CultureInfo.InvariantCulture)));
            }

            return identity;
        }
    }
}
