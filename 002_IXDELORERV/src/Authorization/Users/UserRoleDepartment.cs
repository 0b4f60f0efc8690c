/*
 * Links a user, one of that user's roles and a department in a single row, each by its own key and
 * navigation property.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Departments;

namespace IXDELOR.ERV.Authorization.Users
{
    /// <summary>A department a user sees through one of the user's roles.</summary>
    [Table("AppUserRoleDepartments")]
    public class UserRoleDepartment : Entity
    {
        public long UserId { get; set; }

        [ForeignKey(nameof(UserId))]
        public virtual User User { get; set; }

        /// <summary>
        /// An int, unlike the long UserId, matching Role's int key as used by the role repository.
        /// </summary>
        public int RoleId { get; set; }

        [ForeignKey(nameof(RoleId))]
        public virtual Role Role { get; set; }

        public int DepartmentId { get; set; }

        [ForeignKey(nameof(DepartmentId))]
        public virtual Department Department { get; set; }
    }
}
