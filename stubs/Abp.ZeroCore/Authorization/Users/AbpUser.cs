// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace Abp.Authorization.Users
{
    /// <summary>A user (table AbpUsers). Password holds the hash made by IPasswordHasher&lt;TUser&gt;.</summary>
    [Table("AbpUsers")]
    public abstract class AbpUser<TUser> : FullAuditedEntity<long>, IMayHaveTenant, IPassivable
        where TUser : AbpUser<TUser>
    {
        public const string AdminUserName = "admin";

        protected AbpUser()
        {
            IsActive = true;
            SecurityStamp = Guid.NewGuid().ToString(); // the sign-in cookie carries it; never null
            Roles = new List<UserRole>();
        }

        public virtual int? TenantId { get; set; }

        public virtual string UserName { get; set; }

        public virtual string NormalizedUserName { get; set; }

        public virtual string EmailAddress { get; set; }

        public virtual string NormalizedEmailAddress { get; set; }

        public virtual string Name { get; set; }

        public virtual string Surname { get; set; }

        public virtual string Password { get; set; }

        public virtual string SecurityStamp { get; set; }

        public virtual bool IsActive { get; set; }

        public virtual bool IsEmailConfirmed { get; set; }

        /// <summary>The user's role rows (UserRole.UserId).</summary>
        [ForeignKey(nameof(UserRole.UserId))]
        public virtual ICollection<UserRole> Roles { get; set; }

        /// <summary>Sets the normalized names the way the lookup normalizer does (upper invariant).</summary>
        public virtual void SetNormalizedNames()
        {
            NormalizedUserName = UserName?.ToUpperInvariant();
            NormalizedEmailAddress = EmailAddress?.ToUpperInvariant();
        }

        public override string ToString()
        {
            return $"[User {Id}] {UserName}";
        }
    }
}
