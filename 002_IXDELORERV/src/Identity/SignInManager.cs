/*
 * Binds ABP's sign-in manager to this application's Tenant, Role and User types. It adds no logic
 * and passes every dependency to the base.
 */
using Abp.Authorization;
using Abp.Configuration;
using Abp.Domain.Uow;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Identity
{
    public class SignInManager : AbpSignInManager<Tenant, Role, User>
    {
        /// <summary>
        /// Requires the application's UserManager and UserClaimsPrincipalFactory types, which
        /// IdentityRegistrar registers. The logger's type is
        /// ILogger&lt;SignInManager&lt;User&gt;&gt; so that it matches the base class parameter.
        /// </summary>
        public SignInManager(
            UserManager userManager,
            IHttpContextAccessor contextAccessor,
            UserClaimsPrincipalFactory claimsFactory,
            IOptions<IdentityOptions> optionsAccessor,
            ILogger<SignInManager<User>> logger,
            IUnitOfWorkManager unitOfWorkManager,
            ISettingManager settingManager,
            IAuthenticationSchemeProvider schemes)
            : base(
                userManager,
                contextAccessor,
                claimsFactory,
                optionsAccessor,
                logger,
                unitOfWorkManager,
                settingManager,
                schemes
            )
        {
        }
    }
}
