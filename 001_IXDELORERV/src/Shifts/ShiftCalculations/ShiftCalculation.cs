using System;

namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    /// <summary>
    /// Holds one employee's computed attendance for one date, with every duration split into a day
    /// part and a night part.
    /// </summary>
    public class ShiftCalculation
    {
        public int? ShiftId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime Date { get; set; }
        public TimeSpan StartOfWork { get; set; }
        public TimeSpan EndOfWork { get; set; }
        /// <summary>
        /// Sum of raw event durations, kept apart from the day and night work totals.
        /// </summary>
        public TimeSpan ActualWork { get; set; }
        public TimeSpan DailyLateArrival { get; set; }    //daily time late arrival
        public TimeSpan DailyEarlyLeave { get; set; }     //daily time early leave
        public TimeSpan NightLateArrival { get; set; }    //nightly time late arrival
        public TimeSpan NightEarlyLeave { get; set; }     //nightly time early leave
        public TimeSpan DailyWork { get; set; }//working time in daily period
        public TimeSpan NightWork { get; set; }//working time in nightly period
        public TimeSpan DailyOvertimeWork { get; set; }//overtime working time in daily period  
        public TimeSpan NightOvertimeWork { get; set; }//overtime working time in nightly period
        public TimeSpan TotalWorkingTime { get { return DailyWork + NightWork; } }
        public TimeSpan TotalOvertimeWorkingTime { get { return DailyOvertimeWork + NightOvertimeWork; } }
        public TimeSpan TotalLateArrivalTime { get { return DailyLateArrival + NightLateArrival; } }
        public TimeSpan TotalEarlyLeaveTime { get { return DailyEarlyLeave + NightEarlyLeave; } }
    }
}
