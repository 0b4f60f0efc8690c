// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities.Auditing;

namespace Abp.Application.Editions
{
    /// <summary>An edition (table AbpEditions); its feature values are EditionFeatureSetting rows.</summary>
    [Table("AbpEditions")]
    public class Edition : FullAuditedEntity
    {
        public Edition()
        {
        }

        public Edition(string name, string displayName)
        {
            Name = name;
            DisplayName = displayName;
        }

        public virtual string Name { get; set; }

        public virtual string DisplayName { get; set; }
    }
}
