// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using Abp.UI;
using Abp.Localization;
using System.Linq;
using Microsoft.AspNetCore.Identity;

namespace Abp.IdentityFramework
{
    /// <summary>Identity's error texts, with the duplicate-name wording that the application recognises.</summary>
    public class AbpIdentityErrorDescriber : IdentityErrorDescriber
    {
        public override IdentityError DuplicateUserName(string userName)
        {
            return new IdentityError { Code = nameof(DuplicateUserName), Description = $"Duplicate user name '{userName}'." };
        }

        public override IdentityError DuplicateEmail(string email)
        {
            return new IdentityError { Code = nameof(DuplicateEmail), Description = $"Duplicate email '{email}'." };
        }

        public override IdentityError DuplicateRoleName(string role)
        {
            return new IdentityError { Code = nameof(DuplicateRoleName), Description = $"Duplicate role name '{role}'." };
        }
    }

    public static class IdentityResultExtensions
    {
        /// <summary>Throws a UserFriendlyException holding the joined error descriptions when the result failed.</summary>
        public static void CheckErrors(this IdentityResult identityResult, ILocalizationManager localizationManager = null)
        {
            if (identityResult == null || identityResult.Succeeded)
            {
                return;
            }

            throw new UserFriendlyException(string.Join(" ", identityResult.Errors.Select(e => e.Description)));
        }
    }
}
