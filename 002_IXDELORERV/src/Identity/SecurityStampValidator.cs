/*
 * Binds ABP's security stamp validator to this application's Tenant, Role and User types and uses
 * the application's SignInManager.
 */
using Abp.Authorization;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Options;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Identity
{
    public class SecurityStampValidator : AbpSecurityStampValidator<Tenant, Role, User>
    {
        /// <summary>
        /// Takes the concrete SignInManager, so that type must be registered in the container.
        /// </summary>
        public SecurityStampValidator(IOptions<SecurityStampValidatorOptions> options, SignInManager signInManager, ISystemClock systemClock) : base(options, signInManager, systemClock)
        {
        }
    }
}
