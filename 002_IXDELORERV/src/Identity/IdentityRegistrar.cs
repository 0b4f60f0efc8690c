/*
 * Configures ASP.NET Core Identity through ABP for this application's Tenant, User and Role types.
 * It registers the application's own managers, stores, sign-in pieces and permission checker in
 * place of generic ones. It returns the IdentityBuilder so the caller can keep configuring it.
 */
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Editions;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Identity
{
    public static class IdentityRegistrar
    {
        public static IdentityBuilder Register(IServiceCollection services)
        {
            // Logging is registered first because the SignInManager constructor takes an ILogger.
            services.AddLogging();

            // AddAbpIdentity must come first because each later call extends the builder it
            // returns.
            return services.AddAbpIdentity<Tenant, User, Role>()
                .AddAbpTenantManager<TenantManager>()
                .AddAbpUserManager<UserManager>()
                .AddAbpRoleManager<RoleManager>()
                .AddAbpEditionManager<EditionManager>()
                .AddAbpUserStore<UserStore>()
                .AddAbpRoleStore<RoleStore>()
                .AddAbpLogInManager<LogInManager>()
                .AddAbpSignInManager<SignInManager>()
                .AddAbpSecurityStampValidator<SecurityStampValidator>()
                .AddAbpUserClaimsPrincipalFactory<UserClaimsPrincipalFactory>()
                .AddPermissionChecker<PermissionChecker>()
                .AddDefaultTokenProviders();
        }
    }
}
