// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace Abp.Authorization.Roles
{
    /// <summary>
    /// Grants (IsGranted) or, for a role that grants everything by default, withholds a permission
    /// (table AbpPermissions).
    /// </summary>
    [Table("AbpPermissions")]
    public class RolePermissionSetting : CreationAuditedEntity<long>, IMayHaveTenant
    {
        public virtual int? TenantId { get; set; }

        public virtual int RoleId { get; set; }

        public virtual string Name { get; set; }

        public virtual bool IsGranted { get; set; }
    }
}
