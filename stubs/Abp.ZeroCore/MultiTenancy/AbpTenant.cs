// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Application.Editions;
using Abp.Authorization.Users;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace Abp.MultiTenancy
{
    /// <summary>A tenant (table AbpTenants). With multi-tenancy off the only tenant is Id 1 (MultiTenancyConsts.DefaultTenantId).</summary>
    [Table("AbpTenants")]
    public abstract class AbpTenant<TUser> : FullAuditedEntity<int>, IPassivable
        where TUser : AbpUser<TUser>
    {
        public const string DefaultTenantName = "Default";

        protected AbpTenant()
        {
            IsActive = true;
        }

        protected AbpTenant(string tenancyName, string name)
            : this()
        {
            TenancyName = tenancyName;
            Name = name;
        }

        public virtual string TenancyName { get; set; }

        public virtual string Name { get; set; }

        public virtual bool IsActive { get; set; }

        public virtual int? EditionId { get; set; }

        [ForeignKey(nameof(EditionId))]
        public virtual Edition Edition { get; set; }
    }
}
