/*
 * Checks whether a string matches an email pattern.
 */
using System.Text.RegularExpressions;
using Abp.Extensions;

namespace IXDELOR.ERV.Validation
{
    public static class ValidationHelper
    {
        //https://www.codeproject.com/Articles/501907/Validation-of-Email-Address-With-Regular-Expressio
        public const string EmailRegex = "^\\w+([-+.']\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$";

        public static bool IsEmail(string value)
        {
            // Null or empty input returns false early, since Regex.IsMatch throws on null.
            if (value.IsNullOrEmpty())
            {
                return false;
            }

            var regex = new Regex(EmailRegex);
            return regex.IsMatch(value);
        }
    }
}
