// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.MultiTenancy;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;

namespace Abp.Authorization
{
    /// <summary>
    /// Identity's cookie security stamp validator on the app's sign-in manager. The clock argument is kept for
    /// the callers' signature; Identity takes its time from SecurityStampValidatorOptions.TimeProvider, and
    /// the validator's own (debug-level) logging is dropped.
    /// </summary>
    public class AbpSecurityStampValidator<TTenant, TRole, TUser> : SecurityStampValidator<TUser>
        where TTenant : AbpTenant<TUser>
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpSecurityStampValidator(
            IOptions<SecurityStampValidatorOptions> options,
            AbpSignInManager<TTenant, TRole, TUser> signInManager,
            ISystemClock systemClock)
            : base(options, signInManager, NullLoggerFactory.Instance)
        {
        }
    }
}
