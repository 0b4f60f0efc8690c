// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Authorization.Users;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace Abp.Authorization.Roles
{
    /// <summary>A role (table AbpRoles) with its permission rows.</summary>
    [Table("AbpRoles")]
    public abstract class AbpRole<TUser> : FullAuditedEntity<int>, IMayHaveTenant
        where TUser : AbpUser<TUser>
    {
        protected AbpRole()
        {
            Permissions = new List<RolePermissionSetting>();
        }

        protected AbpRole(int? tenantId, string name, string displayName)
            : this()
        {
            TenantId = tenantId;
            Name = name;
            DisplayName = displayName;
            SetNormalizedName();
        }

        public virtual int? TenantId { get; set; }

        public virtual string Name { get; set; }

        public virtual string NormalizedName { get; set; }

        public virtual string DisplayName { get; set; }

        public virtual string Description { get; set; }

        public virtual bool IsStatic { get; set; }

        public virtual bool IsDefault { get; set; }

        [ForeignKey(nameof(RolePermissionSetting.RoleId))]
        public virtual ICollection<RolePermissionSetting> Permissions { get; set; }

        /// <summary>
        /// A null Name gives a null NormalizedName in this stub. ABP calls ToUpperInvariant on Name
        /// directly and throws on null.
        /// </summary>
        public virtual void SetNormalizedName()
        {
            NormalizedName = Name?.ToUpperInvariant();
        }

        public override string ToString()
        {
            return $"[Role {Id}] {Name}";
        }
    }
}
