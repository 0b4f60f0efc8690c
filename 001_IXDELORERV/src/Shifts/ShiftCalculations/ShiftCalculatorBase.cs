/*
 * Holds the shared arithmetic the shift calculators use to fill a ShiftCalculation. Each helper
 * takes a time-of-day interval and splits it with GetDailyTimeInPeriod into a day part inside
 * 06:00–22:00 and a night part, the remainder. It then adds that split to, or subtracts it from,
 * one pair of day and night totals. Subclasses supply Calculate and IsEventValid and call these
 * helpers for each event. SetActualWork stands apart and sums raw event durations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    public abstract class ShiftCalculatorBase
    {
        public abstract ShiftCalculation Calculate(ShiftDay shiftDay, List<EmployeeEventDto> employeeEvents);
        protected abstract bool IsEventValid(EmployeeEventDto employeeEvent, ShiftDay shiftDay);
        /// <summary>
        /// Night runs from 22:00 to 06:00 of the next day, and the day part is everything between
        /// 06:00 and 22:00.
        /// </summary>
        protected readonly TimeSpan NightShiftBeginning;
        protected readonly TimeSpan NightShiftEnding;

        protected ShiftCalculatorBase()
        {
            NightShiftBeginning = new TimeSpan(22, 0, 0);
            NightShiftEnding = new TimeSpan(6, 0, 0);
        }

        /// <summary>
        /// Skips events missing either record time. Because it subtracts full DateTimes, an event
        /// that spans midnight still gives a positive duration.
        /// </summary>
        protected void SetActualWork(ShiftCalculation result, List<EmployeeEventDto> employeeEvents)
        {
            foreach (var employeeEvent in employeeEvents.Where(d => d.EventIsCalculatedInWorkingTime))
            {
                if (employeeEvent.BeginningRecordTime != null)
                {
                    if (employeeEvent.EndingRecordTime != null)
                    {
                        result.ActualWork += employeeEvent.EndingRecordTime.Value - employeeEvent.BeginningRecordTime.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the interval to day work and the rest to night work. Example: 20:00 to 23:00 gives
        /// 2 hours of day and 1 hour of night; 20:00 to 02:00 runs past midnight and gives 2 and 4.
        /// </summary>
        protected void IncreaseWorkingTime(ShiftCalculation result, TimeSpan beginningTime, TimeSpan endingTime)
        {
            // An interval whose time of day ends before it begins is taken as crossing midnight,
            // so one day is added: 23:00 to 01:00 gives 2 hours, not minus 22.
            var totalTime = endingTime >= beginningTime ? endingTime - beginningTime : endingTime - beginningTime + TimeSpan.FromDays(1);

            var dailyTime = GetDailyTimeInPeriod(beginningTime, endingTime);
            result.DailyWork += dailyTime;

            if (totalTime > dailyTime)
            {
                var nightlyTime = totalTime - dailyTime;
                result.NightWork += nightlyTime;
            }
        }

        /// <summary>
        /// Takes end minus begin without adding a day; its callers in DefinedShiftCalculator pass
        /// only intervals whose end is after their beginning.
        /// </summary>
        protected void ReduceWorkingTime(ShiftCalculation result, TimeSpan beginningTime, TimeSpan endingTime)
        {
            var totalTime = endingTime - beginningTime;

            var dailyTime = GetDailyTimeInPeriod(beginningTime, endingTime);
            result.DailyWork -= dailyTime;

            if (totalTime > dailyTime)
            {
                var nightlyTime = totalTime - dailyTime;
                result.NightWork -= nightlyTime;
            }
        }

        /// <summary>
        /// IncreaseOvertime, SetLateArrival and SetEarlyLeave share this split. The day part goes
        /// to the day total, the rest of end minus begin goes to the night total, and nothing goes
        /// to night when the whole interval is daytime.
        /// </summary>
        protected void IncreaseOvertime(ShiftCalculation result, TimeSpan beginningTime, TimeSpan endingTime)
        {
            TimeSpan totalTime = endingTime - beginningTime;

            TimeSpan dailyTime = GetDailyTimeInPeriod(beginningTime, endingTime);
            result.DailyOvertimeWork += dailyTime;

            if (totalTime > dailyTime)
            {
                var nightlyTime = totalTime - dailyTime;
                result.NightOvertimeWork += nightlyTime;
            }
        }

        protected void SetLateArrival(ShiftCalculation result, TimeSpan beginningTime, TimeSpan endingTime)
        {
            TimeSpan totalTime = endingTime - beginningTime;

            TimeSpan dailyTime = GetDailyTimeInPeriod(beginningTime, endingTime);
            result.DailyLateArrival += dailyTime;

            if (totalTime > dailyTime)
            {
                var nightlyTime = totalTime - dailyTime;
                result.NightLateArrival += nightlyTime;
            }
        }

        protected void SetEarlyLeave(ShiftCalculation result, TimeSpan beginningTime, TimeSpan endingTime)
        {
            TimeSpan totalTime = endingTime - beginningTime;

            TimeSpan dailyTime = GetDailyTimeInPeriod(beginningTime, endingTime);
            result.DailyEarlyLeave += dailyTime;

            if (totalTime > dailyTime)
            {
                var nightlyTime = totalTime - dailyTime;
                result.NightEarlyLeave += nightlyTime;
            }
        }

        /// <summary>
        /// Returns how much of the interval lies between 06:00 and 22:00. Example: 05:00 to 23:00
        /// gives 16 hours, 08:00 to 12:00 gives 4, 21:00 to 23:00 gives 1, and 01:00 to 05:00 gives
        /// zero.
        /// </summary>
        protected TimeSpan GetDailyTimeInPeriod(TimeSpan beginning, TimeSpan ending)
        {
            var daily = new TimeSpan();

            // An interval ending before it begins runs past midnight; its parts before and after
            // midnight are taken apart.
            if (ending < beginning)
            {
                // Example: 20:00 to 02:00 splits into 20:00–24:00, which gives 2 hours, and
                // 00:00–02:00, which gives none.
                return GetDailyTimeInPeriod(beginning, TimeSpan.FromDays(1)) + GetDailyTimeInPeriod(TimeSpan.Zero, ending);
            }

            if (beginning < NightShiftEnding && ending > NightShiftEnding)
            {
                if (ending < NightShiftBeginning)
                {
                    daily = ending - NightShiftEnding;
                }
                else
                {
                    daily = NightShiftBeginning - NightShiftEnding;
                }
            }
            else if (beginning >= NightShiftEnding && ending <= NightShiftBeginning)
            {
                daily = ending - beginning;
            }
            else if (beginning < NightShiftBeginning && ending >= NightShiftBeginning)
            {
                daily = NightShiftBeginning - beginning;
            }

            return daily;
        }
    }
}
