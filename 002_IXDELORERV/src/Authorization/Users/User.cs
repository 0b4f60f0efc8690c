using System.Collections.Generic;
using Abp.Authorization.Users;

namespace IXDELOR.ERV.Authorization.Users
{
    public class User : AbpUser<User>
    {
        public User()
        {
            UserRoleDepartments = new List<UserRoleDepartment>();
        }

        /// <summary>The departments the user sees under each of the user's roles.</summary>
        public virtual ICollection<UserRoleDepartment> UserRoleDepartments { get; set; }
    }
}
