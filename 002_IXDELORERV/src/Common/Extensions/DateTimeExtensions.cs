using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Common.Extensions
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Every date from <paramref name="from"/> to <paramref name="thru"/>, both included, at
        /// midnight.
        /// </summary>
        public static IEnumerable<DateTime> EachDay(this DateTime from, DateTime thru)
        {
            for (var day = from.Date; day <= thru.Date; day = day.AddDays(1))
            {
                yield return day;
            }
        }

        public static DateTime SetToMonthBeginning(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, 1);
        }

        public static DateTime SetToMonthEnding(this DateTime date)
        {
            return new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
        }

        /// <summary>
        /// Time of day as "HH:mm".
        /// </summary>
        public static string ToHourMinString(this DateTime date)
        {
            return date.ToString("HH:mm");
        }

        /// <summary>
        /// A duration under a day as "HH:mm".
        /// </summary>
        public static string ToHourMinString(this TimeSpan time)
        {
            return time.ToString(@"hh\:mm");
        }

        /// <summary>
        /// A duration given in ticks as "HH:mm"; <paramref name="emptyValue"/> for zero.
        /// </summary>
        public static string ToHourMinString(this long ticks, string emptyValue)
        {
            return ticks == 0 ? emptyValue : TimeSpan.FromTicks(ticks).ToHourMinString();
        }

        /// <summary>
        /// A duration as whole hours and minutes, hours past 24 included ("30:15").
        /// </summary>
        public static string ToTotalHourMinString(this TimeSpan time)
        {
            return $"{(int)time.TotalHours:00}:{time.Minutes:00}";
        }

        public static string ToTotalHourMinString(this long ticks, string emptyValue)
        {
            return ticks == 0 ? emptyValue : TimeSpan.FromTicks(ticks).ToTotalHourMinString();
        }
    }
}
