/*
 * Carries a new user's registration fields. Each one is required and capped in length, and the
 * e-mail address must also pass the e-mail format check.
 */
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Authorization.Accounts.Dto
{
    public class RegisterInput
    {
        [Required]
        [MaxLength(64)]
        public string Name { get; set; }

        [Required]
        [MaxLength(64)]
        public string Surname { get; set; }

        [Required]
        [MaxLength(256)]
        public string UserName { get; set; }

        [Required]
        [EmailAddress]
        [MaxLength(256)]
        public string EmailAddress { get; set; }

        /// <summary>
        /// The plain password is capped at 32 characters.
        /// </summary>
        [Required]
        [MaxLength(32)]
        public string Password { get; set; }
    }
}
