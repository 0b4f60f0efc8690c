/*
 * Carries the tenancy name to check; it is required and at most 64 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Authorization.Accounts.Dto
{
    public class IsTenantAvailableInput
    {
        [Required]
        [MaxLength(64)]
        public string TenancyName { get; set; }
    }
}
