/*
 * Carries a new password for the user with UserId. The password is required and capped at 32
 * characters, with localized messages.
 */
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Users.Dto
{
    public class UpdatePasswordInput
    {
        public long UserId { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(32, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Password { get; set; }
    }
}
