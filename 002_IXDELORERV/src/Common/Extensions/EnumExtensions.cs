using System;
using System.ComponentModel;
using System.Reflection;

namespace IXDELOR.ERV.Common.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The member's [Description] text, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var member = value.GetType().GetField(value.ToString());
            var attribute = member?.GetCustomAttribute<DescriptionAttribute>();

            return attribute?.Description ?? value.ToString();
        }
    }
}
