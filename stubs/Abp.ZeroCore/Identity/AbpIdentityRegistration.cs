// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System;
using System.Collections.Generic;
using Abp.Application.Editions;
using Abp.Authorization;
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.IdentityFramework;
using Abp.MultiTenancy;
using Abp.Runtime.Security;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class AbpZeroIdentityServiceCollectionExtensions
    {
        /// <summary>
        /// What ASP.NET Core Identity's AddIdentity sets up (the Identity cookie schemes, the application
        /// cookie's LoginPath "/Account/Login" with security stamp validation, validators, password hasher,
        /// lookup normalizer, error describer), with transient lifetimes so the services also resolve outside a
        /// request scope. The AddAbp… calls on the returned builder then register the app's managers and stores.
        /// </summary>
        public static IdentityBuilder AddAbpIdentity<TTenant, TUser, TRole>(this IServiceCollection services, Action<IdentityOptions> setupAction = null)
            where TTenant : AbpTenant<TUser>
            where TUser : AbpUser<TUser>
            where TRole : AbpRole<TUser>
        {
            services.AddAuthentication(options =>
                {
                    options.DefaultAuthenticateScheme = IdentityConstants.ApplicationScheme;
                    options.DefaultChallengeScheme = IdentityConstants.ApplicationScheme;
                    options.DefaultSignInScheme = IdentityConstants.ExternalScheme;
                })
                .AddIdentityCookies();
            services.ConfigureApplicationCookie(options => options.LoginPath = new PathString("/Account/Login"));

            services.AddHttpContextAccessor();
            services.TryAddTransient<IUserValidator<TUser>, UserValidator<TUser>>();
            services.TryAddTransient<IPasswordValidator<TUser>, PasswordValidator<TUser>>();
            services.TryAddTransient<IPasswordHasher<TUser>, PasswordHasher<TUser>>();
            services.TryAddTransient<ILookupNormalizer, UpperInvariantLookupNormalizer>();
            services.TryAddTransient<IRoleValidator<TRole>, RoleValidator<TRole>>();
            services.TryAddTransient<IdentityErrorDescriber, AbpIdentityErrorDescriber>();
            services.TryAddTransient<ITwoFactorSecurityStampValidator, TwoFactorSecurityStampValidator<TUser>>();
            services.TryAddTransient<IUserConfirmation<TUser>, DefaultUserConfirmation<TUser>>();

            // ASP.NET Core Identity's defaults require a digit, a lowercase letter, an uppercase
            // letter and a non-alphanumeric character, and do not require unique emails. This stub
            // reverses all five, so only length and unique characters still constrain passwords.
            services.Configure<IdentityOptions>(options =>
            {
                options.User.RequireUniqueEmail = true;
                options.Password.RequireDigit = false;
                options.Password.RequireLowercase = false;
                options.Password.RequireUppercase = false;
                options.Password.RequireNonAlphanumeric = false;
                options.ClaimsIdentity.UserIdClaimType = AbpClaimTypes.UserId;
                options.ClaimsIdentity.UserNameClaimType = AbpClaimTypes.UserName;
                options.ClaimsIdentity.RoleClaimType = AbpClaimTypes.Role;
            });
            if (setupAction != null)
            {
                services.Configure(setupAction);
            }

            return new IdentityBuilder(typeof(TUser), typeof(TRole), services);
        }
    }
}

namespace Microsoft.AspNetCore.Identity
{
    /// <summary>
    /// Each call registers the app's class (transient) as itself, as every base class it derives from
    /// (e.g. UserManager&lt;User&gt; and AbpUserManager&lt;Role, User&gt;) and as the framework interfaces it serves.
    /// </summary>
    public static class AbpZeroIdentityBuilderExtensions
    {
        public static IdentityBuilder AddAbpTenantManager<TTenantManager>(this IdentityBuilder builder) where TTenantManager : class
        {
            return builder.AddWithBaseTypes(typeof(TTenantManager));
        }

        public static IdentityBuilder AddAbpEditionManager<TEditionManager>(this IdentityBuilder builder) where TEditionManager : AbpEditionManager
        {
            return builder.AddWithBaseTypes(typeof(TEditionManager));
        }

        public static IdentityBuilder AddAbpUserManager<TUserManager>(this IdentityBuilder builder) where TUserManager : class
        {
            return builder.AddWithBaseTypes(typeof(TUserManager));
        }

        public static IdentityBuilder AddAbpRoleManager<TRoleManager>(this IdentityBuilder builder) where TRoleManager : class
        {
            return builder.AddWithBaseTypes(typeof(TRoleManager));
        }

        public static IdentityBuilder AddAbpUserStore<TUserStore>(this IdentityBuilder builder) where TUserStore : class
        {
            return builder.AddWithBaseTypes(typeof(TUserStore), typeof(IUserStore<>).MakeGenericType(builder.UserType));
        }

        public static IdentityBuilder AddAbpRoleStore<TRoleStore>(this IdentityBuilder builder) where TRoleStore : class
        {
            return builder.AddWithBaseTypes(typeof(TRoleStore), typeof(IRoleStore<>).MakeGenericType(builder.RoleType));
        }

        public static IdentityBuilder AddAbpLogInManager<TLogInManager>(this IdentityBuilder builder) where TLogInManager : class
        {
            return builder.AddWithBaseTypes(typeof(TLogInManager));
        }

        public static IdentityBuilder AddAbpSignInManager<TSignInManager>(this IdentityBuilder builder) where TSignInManager : class
        {
            return builder.AddWithBaseTypes(typeof(TSignInManager));
        }

        public static IdentityBuilder AddAbpSecurityStampValidator<TSecurityStampValidator>(this IdentityBuilder builder) where TSecurityStampValidator : class, ISecurityStampValidator
        {
            return builder.AddWithBaseTypes(typeof(TSecurityStampValidator), typeof(ISecurityStampValidator));
        }

        public static IdentityBuilder AddAbpUserClaimsPrincipalFactory<TFactory>(this IdentityBuilder builder) where TFactory : class
        {
            return builder.AddWithBaseTypes(typeof(TFactory), typeof(IUserClaimsPrincipalFactory<>).MakeGenericType(builder.UserType));
        }

        public static IdentityBuilder AddPermissionChecker<TPermissionChecker>(this IdentityBuilder builder) where TPermissionChecker : class, IPermissionChecker
        {
            return builder.AddWithBaseTypes(typeof(TPermissionChecker), typeof(IPermissionChecker));
        }

        /// <summary>
        /// ABP registers its managers and stores as scoped, with the ABP base types forwarding to
        /// the same instance. Here every service type gets its own transient registration.
        /// Resolving, say, UserManager&lt;User&gt; and the app's manager in one request therefore
        /// builds separate instances that share no state.
        /// </summary>
        private static IdentityBuilder AddWithBaseTypes(this IdentityBuilder builder, Type implementationType, params Type[] interfaces)
        {
            var serviceTypes = new List<Type>();
            for (var type = implementationType; type != null && type != typeof(object); type = type.BaseType)
            {
                serviceTypes.Add(type);
            }

            serviceTypes.AddRange(interfaces);
            foreach (var serviceType in serviceTypes)
            {
                if (!serviceType.IsAssignableFrom(implementationType))
                {
                    throw new ArgumentException($"{implementationType} does not implement {serviceType}.");
                }

                builder.Services.AddTransient(serviceType, implementationType);
            }

            return builder;
        }
    }
}
