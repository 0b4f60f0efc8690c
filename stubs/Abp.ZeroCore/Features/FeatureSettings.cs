// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace Abp.Application.Features
{
    /// <summary>A tenant's value for a feature (table AbpTenantFeatures).</summary>
    [Table("AbpTenantFeatures")]
    public class TenantFeatureSetting : CreationAuditedEntity<long>, IMustHaveTenant
    {
        public TenantFeatureSetting()
        {
        }

        public TenantFeatureSetting(int tenantId, string name, string value)
        {
            TenantId = tenantId;
            Name = name;
            Value = value;
        }

        public virtual int TenantId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Value { get; set; }
    }

    /// <summary>An edition's value for a feature (table AbpEditionFeatures).</summary>
    [Table("AbpEditionFeatures")]
    public class EditionFeatureSetting : CreationAuditedEntity<long>
    {
        public EditionFeatureSetting()
        {
        }

        public EditionFeatureSetting(int editionId, string name, string value)
        {
            EditionId = editionId;
            Name = name;
            Value = value;
        }

        public virtual int EditionId { get; set; }

        public virtual string Name { get; set; }

        public virtual string Value { get; set; }
    }
}
