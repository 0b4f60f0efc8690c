namespace IXDELOR.ERV.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// The text after the first <paramref name="start"/> up to the next <paramref name="end"/>;
        /// empty when either is missing.
        /// </summary>
        public static string Between(this string value, string start, string end)
        {
            if (value == null)
            {
                return string.Empty;
            }

            var startIndex = value.IndexOf(start, System.StringComparison.Ordinal);
            if (startIndex < 0)
            {
                return string.Empty;
            }

            startIndex += start.Length;
            var endIndex = value.IndexOf(end, startIndex, System.StringComparison.Ordinal);

            return endIndex < 0 ? string.Empty : value.Substring(startIndex, endIndex - startIndex);
        }

        /// <summary>
        /// The same text with its first letter in upper case ("employeeName" gives "EmployeeName").
        /// </summary>
        public static string ToUpperFirst(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return char.ToUpperInvariant(value[0]) + value.Substring(1);
        }
    }
}
