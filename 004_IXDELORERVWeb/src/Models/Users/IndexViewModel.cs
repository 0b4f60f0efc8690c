/*
 * Holds a user list result and joins a user's role names into one display string.
 */
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Users;
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV.Web.Models.Users
{
    public class IndexViewModel
    {
        public ListResultDto<UserDto> Users { get; set; }

        /// <summary>
        /// Joins with ", ": ["Admin", "User"] gives "Admin, User", an empty array gives "", and a
        /// null array throws. Leading empty names add no separator, so ["", "B"] gives "B".
        /// </summary>
        public string ConcatenateUserRoles(string[] roleNames)
        {
            string concatenatedUserRoles = string.Empty;
            foreach (string roleName in roleNames)
            {
                concatenatedUserRoles += string.IsNullOrEmpty(concatenatedUserRoles) ? roleName : ", " + roleName;
            }

            return concatenatedUserRoles;
        }
    }
}
