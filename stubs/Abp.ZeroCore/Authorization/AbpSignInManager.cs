// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Security.Claims;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.Configuration;
using Abp.Dependency;
using Abp.Domain.Uow;
using Abp.MultiTenancy;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Abp.Authorization
{
    /// <summary>
    /// Identity's SignInManager (application cookie) plus signing in with the ClaimsIdentity that
    /// AbpLogInManager made.
    /// </summary>
    public class AbpSignInManager<TTenant, TRole, TUser> : SignInManager<TUser>, ITransientDependency
        where TTenant : AbpTenant<TUser>
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        /// <summary>
        /// No IUserConfirmation is taken from the container. Identity's DefaultUserConfirmation is
        /// fixed, so confirmation means a confirmed email whatever is registered.
        /// </summary>
        public AbpSignInManager(
            AbpUserManager<TRole, TUser> userManager,
            IHttpContextAccessor contextAccessor,
            AbpUserClaimsPrincipalFactory<TUser, TRole> claimsFactory,
            IOptions<IdentityOptions> optionsAccessor,
            ILogger<SignInManager<TUser>> logger,
            IUnitOfWorkManager unitOfWorkManager,
            ISettingManager settingManager,
            IAuthenticationSchemeProvider schemes)
            : base(userManager, contextAccessor, claimsFactory, optionsAccessor, logger, schemes, new DefaultUserConfirmation<TUser>())
        {
            UnitOfWorkManager = unitOfWorkManager;
            SettingManager = settingManager;
        }

        protected IUnitOfWorkManager UnitOfWorkManager { get; }
        protected ISettingManager SettingManager { get; }

        /// <summary>Writes the application cookie for the identity (AbpLoginResult.Identity).</summary>
        public virtual Task SignInAsync(ClaimsIdentity identity, bool isPersistent)
        {
            return Context.SignInAsync(
                AuthenticationScheme,
                new ClaimsPrincipal(identity),
                new AuthenticationProperties { IsPersistent = isPersistent });
        }
    }
}
