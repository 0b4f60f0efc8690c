/*
 * Backs a user form with nested checkboxes, where each role checkbox can carry department option
 * checkboxes. The two Set methods turn the checked items into User.RoleNames and
 * User.UserRoleDepartments. The Resolve methods map an id or normalized name back to a display
 * name and return null when nothing matches.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV.Web.Models.Users
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateUserDto User { get; set; }

        public List<RoleCheckboxItem> RoleCheckboxItems { get; set; }

        /// <summary>
        /// Uses an exact, case-sensitive comparison. It is false when User is null, since the ?.
        /// gives null.
        /// </summary>
        public bool IsUserDefaultAdmin => User?.UserName == "admin";

        public string ResolveRoleName(List<RoleDto> roles, string normalizedName)
        {
            return roles.FirstOrDefault(r => r.NormalizedName == normalizedName)?.Name;
        }

        public string ResolveDepartmentName(List<DepartmentDto> departments, int id)
        {
            return departments.FirstOrDefault(r => r.Id == id)?.Name;
        }

        /// <summary>
        /// A null checkbox list leaves User.RoleNames untouched. Otherwise the names are replaced
        /// by the normalized names of the checked roles, and unchecked roles are dropped.
        /// </summary>
        public void SetUserRoleNamesFromCheckboxItems()
        {
            if (RoleCheckboxItems == null)
            {
                return;
            }

            User.RoleNames = new List<string>();

            foreach (var roleCheckboxItem in RoleCheckboxItems)
            {
                if (roleCheckboxItem.IsChecked)
                {
                    User.RoleNames.Add(roleCheckboxItem.NormalizedName);
                }
            }
        }

        /// <summary>
        /// Options count only under a checked role. For example, role 3 checked with option 10 on
        /// and 11 off, plus role 4 unchecked with option 12 on, gives the single pair (3, 10). A
        /// null checkbox list leaves UserRoleDepartments untouched.
        /// </summary>
        public void SetUserRoleDepartmentsFromCheckboxItems()
        {
            if (RoleCheckboxItems == null)
            {
                return;
            }

            User.UserRoleDepartments = new List<UserRoleDepartmentDto>();

            foreach (RoleCheckboxItem roleCheckboxItem in
                RoleCheckboxItems.Where(r => r.IsChecked))
            {
                // When RoleOptions is null, the null-conditional chain stops before ForEach, so
                // that role adds no pairs.
                roleCheckboxItem
                    .RoleOptions
                    ?.Where(o => o.IsChecked)
                    ?.ToList()
                    .ForEach(s =>
                    {
                        User.UserRoleDepartments.Add(
                            new UserRoleDepartmentDto
                            {
                                RoleId = roleCheckboxItem.RoleId,
                                DepartmentId = s.OptionId
                            });
                    });
            }
        }
    }

    public class RoleCheckboxItem
    {
        public bool IsChecked { get; set; }
        public int RoleId { get; set; }
        public string NormalizedName { get; set; }

        public List<RoleOptionCheckboxItem> RoleOptions { get; set; }
    }

    public class RoleOptionCheckboxItem
    {
        public bool IsChecked { get; set; }
        public int OptionId { get; set; }
    }
}
