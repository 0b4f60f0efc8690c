/*
 * Holds the login form's posted values, with required and maximum-length checks whose error texts
 * come from the ERV localization resource.
 */
using System.ComponentModel.DataAnnotations;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Web.Models.Account
{
    public class LoginViewModel
    {
        /// <summary>
        /// Limited to 256 characters; a missing value fails with the UsernameIsRequired resource
        /// text.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "UsernameIsRequired")]
        [MaxLength(256,
            ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_MaxString")]
        public string UsernameOrEmailAddress { get; set; }

        /// <summary>
        /// Marked as a password value and limited to 32 characters.
        /// </summary>
        [DataType(DataType.Password)]
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "PasswordIsRequired")]
        [MaxLength(32,
            ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_MaxString")]
        public string Password { get; set; }

        /// <summary>
        /// RememberMe and ReturnUrl carry no validation rules.
        /// </summary>
        public bool RememberMe { get; set; }

        public string ReturnUrl { get; set; }
    }
}
