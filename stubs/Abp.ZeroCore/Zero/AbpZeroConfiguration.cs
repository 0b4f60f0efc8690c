// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System;
using System.Collections.Generic;
using Abp.Authorization.Roles;
using Abp.Configuration.Startup;

namespace Abp.Zero.Configuration
{
    public interface IAbpZeroEntityTypes
    {
        Type Tenant { get; set; }
        Type Role { get; set; }
        Type User { get; set; }
    }

    /// <summary>
    /// These setters store any type, unlike ABP Zero's AbpZeroEntityTypes, which throws when a
    /// tenant, role or user type does not derive from its ABP base class.
    /// </summary>
    public class AbpZeroEntityTypes : IAbpZeroEntityTypes
    {
        public Type Tenant { get; set; }
        public Type Role { get; set; }
        public Type User { get; set; }
    }

    public interface IRoleManagementConfig
    {
        List<StaticRoleDefinition> StaticRoles { get; }
    }

    public class RoleManagementConfig : IRoleManagementConfig
    {
        public List<StaticRoleDefinition> StaticRoles { get; } = new List<StaticRoleDefinition>();
    }

    public interface IAbpZeroConfig
    {
        IAbpZeroEntityTypes EntityTypes { get; }
        IRoleManagementConfig RoleManagement { get; }
    }

    public class AbpZeroConfig : IAbpZeroConfig
    {
        public AbpZeroConfig(IAbpZeroEntityTypes entityTypes, IRoleManagementConfig roleManagement)
        {
            EntityTypes = entityTypes;
            RoleManagement = roleManagement;
        }

        public IAbpZeroEntityTypes EntityTypes { get; }
        public IRoleManagementConfig RoleManagement { get; }
    }

    public static class ModuleZeroConfigurationExtensions
    {
        /// <summary>Configuration.Modules.Zero(): the singleton registered by AbpZeroCoreModule.</summary>
        public static IAbpZeroConfig Zero(this IModuleConfigurations moduleConfigurations)
        {
            return moduleConfigurations.AbpConfiguration.Get<IAbpZeroConfig>();
        }
    }
}
