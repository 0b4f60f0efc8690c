/*
 * Wraps the password-change input so a settings form can bind it.
 */
using IXDELOR.ERV.Users.Dto;

namespace IXDELOR.ERV.Web.Models.Account
{
    public class SettingsViewModel
    {
        public UpdatePasswordInput UpdatePassword { get; set; }
    }
}
