/*
 * Carries the name of the UI theme to switch to; it is required and at most 32 characters.
 */
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Configuration.Dto
{
    public class ChangeUiThemeInput
    {
        [Required]
        [MaxLength(32)]
        public string Theme { get; set; }
    }
}
