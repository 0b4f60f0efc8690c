// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using Abp.Application.Features;
using Abp.Dependency;
using Abp.Modules;
using Abp.Reflection.Extensions;
using Abp.Zero.Configuration;
using Castle.MicroKernel.Registration;

namespace Abp.Zero
{
    /// <summary>
    /// Registers the Zero configuration and, by convention, this assembly's stores (auditing, settings)
    /// so that they replace ABP core's fallbacks (SimpleLogAuditingStore, DefaultConfigSettingStore).
    /// </summary>
    [DependsOn(typeof(AbpKernelModule))]
    public class AbpZeroCoreModule : AbpModule
    {
        public override void PreInitialize()
        {
            IocManager.Register<IRoleManagementConfig, RoleManagementConfig>();
            IocManager.Register<IAbpZeroEntityTypes, AbpZeroEntityTypes>();
            IocManager.Register<IAbpZeroConfig, AbpZeroConfig>();
        }

        public override void Initialize()
        {
            IocManager.RegisterAssemblyByConvention(typeof(AbpZeroCoreModule).GetAssembly());
        }

        public override void PostInitialize()
        {
            // Conventional registration names a class only for the interfaces its name ends with, so the
            // app's FeatureValueStore serves IFeatureValueStore but not IAbpZeroFeatureValueStore: forward it.
            if (!IocManager.IsRegistered<IAbpZeroFeatureValueStore>() && IocManager.IsRegistered<IFeatureValueStore>())
            {
                IocManager.IocContainer.Register(
                    Component.For<IAbpZeroFeatureValueStore>()
                        .UsingFactoryMethod(kernel => (IAbpZeroFeatureValueStore)kernel.Resolve<IFeatureValueStore>())
                        .LifestyleTransient());
            }
        }
    }
}
