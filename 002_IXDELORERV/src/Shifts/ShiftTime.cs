/*
 * Works out how much of a time-of-day interval falls in the day window (06:00–22:00) or the night
 * window (22:00–06:00). Times are TimeSpans measured from midnight, and a start later than the end
 * means the interval crosses midnight.
 */
using System;

namespace IXDELOR.ERV.Shifts
{
    public static class ShiftTime
    {
        /// <summary>
        /// Each getter builds a new value, but the values never change, and the night boundaries
        /// mirror the day ones.
        /// </summary>
        public static TimeSpan DayShiftStart { get { return new TimeSpan(06, 00, 00); } }

        public static TimeSpan DayShiftEnd { get { return new TimeSpan(22, 00, 00); } }

        public static TimeSpan NightShiftStart { get { return new TimeSpan(22, 00, 00); } }

        public static TimeSpan NightShiftEnd { get { return new TimeSpan(06, 00, 00); } }

        /// <summary>
        /// Part of start to end inside 06:00-22:00; when start is after end, the span crosses
        /// midnight. Example: 05:00-08:00 gives 2h; 20:00-23:00 gives 2h; 14:00-02:00 gives 8h.
        /// </summary>
        public static TimeSpan CalculateDayShiftTime(TimeSpan start, TimeSpan end)
        {
            var dayShiftTime = new TimeSpan();

            if (start > end)
            {
                // Splits the interval at midnight. For 14:00–02:00, the part 14:00–24:00 gives 8h
                // and the part 00:00–02:00 gives 0.
                return CalculateDayShiftTime(start, TimeSpan.FromDays(1)) + CalculateDayShiftTime(TimeSpan.Zero, end);
            }

            // This case covers intervals that start before 06:00 and end after it, so only the
            // time from 06:00 onward is counted.
            if (start < DayShiftStart && end > DayShiftStart)
            {
                if (end < DayShiftEnd)
                {
                    dayShiftTime = end - DayShiftStart;
                }
                else
                {
                    dayShiftTime = DayShiftEnd - DayShiftStart;
                }
            }
            else
            {
                if (start >= DayShiftStart && end <= DayShiftEnd)
                {
                    dayShiftTime = end - start;
                }
                else
                {
                    // If none of these cases match, the result stays zero. That happens when the
                    // interval ends by 06:00 or starts at or after 22:00.
                    if (start < DayShiftEnd && end >= DayShiftEnd)
                    {
                        dayShiftTime = DayShiftEnd - start;
                    }
                }
            }


            return dayShiftTime;
        }

        public static TimeSpan CalculateNightShiftTime(TimeSpan start, TimeSpan end)
        {
            var zero = new TimeSpan(0, 0, 0);
            var lastTime = new TimeSpan(23, 59, 59);
            var nightShiftTime = new TimeSpan();

            // The morning part runs from start up to the earlier of end and 06:00.
            if (start < NightShiftEnd)
            {
                var nightShiftTimeTo6AM = end > NightShiftEnd ? NightShiftEnd : end;
                nightShiftTime += nightShiftTimeTo6AM - start;
            }

            // The evening part runs from the later of start and 22:00 up to end.
            if (end >= NightShiftStart)
            {
                var nightShiftTimeFriom10To12PM = start > NightShiftStart ? start : NightShiftStart;
                nightShiftTime += end - nightShiftTimeFriom10To12PM;
            }
            else if (start > end)
            {
                var nightShiftTimeFriom10To12PM = start > NightShiftStart ? start : NightShiftStart;
                nightShiftTime += lastTime - nightShiftTimeFriom10To12PM;
                nightShiftTime += (end > NightShiftEnd ? NightShiftEnd : end) - zero;

                if (end > zero)
                {
                    nightShiftTime += new TimeSpan(0, 0, 1); //24.00:00
                }
            }

            return nightShiftTime;
        }
    }
}
