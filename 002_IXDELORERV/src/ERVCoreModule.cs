/*
 * An ABP module that wires up the core layer in three lifecycle steps. PreInitialize runs before
 * any registration and only sets configuration: entity types, localization, multi-tenancy, roles
 * and providers. Initialize registers this assembly's types with the container by convention.
 * PostInitialize runs after all modules have initialized and records the startup time. DependsOn
 * makes AbpZeroCoreModule start first, so the Zero configuration exists when PreInitialize uses
 * it.
 */
using Abp.Modules;
using Abp.Reflection.Extensions;
using Abp.Timing;
using Abp.Zero;
using Abp.Zero.Configuration;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Configuration;
using IXDELOR.ERV.Features;
using IXDELOR.ERV.Localization;
using IXDELOR.ERV.MultiTenancy;
using IXDELOR.ERV.Timing;

namespace IXDELOR.ERV
{
    [DependsOn(typeof(AbpZeroCoreModule))]
    public class ERVCoreModule : AbpModule
    {
        public override void PreInitialize()
        {
            // Audit logs also record calls made by users who are not logged in.
            Configuration.Auditing.IsEnabledForAnonymousUsers = true;

            // Declare entity types
            Configuration.Modules.Zero().EntityTypes.Tenant = typeof(Tenant);
            Configuration.Modules.Zero().EntityTypes.Role = typeof(Role);
            Configuration.Modules.Zero().EntityTypes.User = typeof(User);

            ERVLocalizationConfigurer.Configure(Configuration.Localization);

            // Enable this line to create a multi-tenant application.
            Configuration.MultiTenancy.IsEnabled = ERVConsts.MultiTenancyEnabled;

            // Configure roles
            AppRoleConfig.Configure(Configuration.Modules.Zero().RoleManagement);

            // Providers are added by type only, and ABP creates them later.
            Configuration.Settings.Providers.Add<AppSettingProvider>();
            Configuration.Features.Providers.Add<AppFeatureProvider>();
            Configuration.Authorization.Providers.Add<ERVAuthorizationProvider>();
        }

        public override void Initialize()
        {
            // This registers AppTimes as a singleton because it implements ISingletonDependency,
            // so the value set in PostInitialize is shared by everyone who resolves it.
            IocManager.RegisterAssemblyByConvention(typeof(ERVCoreModule).GetAssembly());
        }

        public override void PostInitialize()
        {
            IocManager.Resolve<AppTimes>().StartupTime = Clock.Now;
        }
    }
}
