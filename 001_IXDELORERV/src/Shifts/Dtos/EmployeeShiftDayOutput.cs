using System;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Maps both ways with ShiftDay; carries one employee's shift day on a given date with the
    /// settings the calculators read.
    /// </summary>
    [AutoMapFrom(typeof(ShiftDay))]
    [AutoMapTo(typeof(ShiftDay))]
    public class EmployeeShiftDayOutput
    {
        /// <summary>
        /// Within this date and, who has which shift day.
        /// </summary>
        public int EmployeeId { get; set; }

        /// <summary>
        /// Date for employee shift day
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Shift id of employee shift day
        /// </summary>
        public int ShiftId { get; set; }

        /// <summary>
        /// DayNumber of employee shift day
        /// </summary>
        public int DayNumber { get; set; }

        /// <summary>
        /// Daily work starting time.
        /// </summary>
        public DateTime? ShiftBeginningTime { get; set; }

        /// <summary>
        /// Daily work ending time.
        /// </summary>
        public DateTime? ShiftEndingTime { get; set; }

        /// <summary>
        /// When employees can start recording entries.
        /// </summary>
        public DateTime? RegistrationStartTime { get; set; }

        /// <summary>
        /// When employees must end recording entries.
        /// </summary>
        public DateTime? RegistrationEndTime { get; set; }

        /// <summary>
        /// Late arrivals within minutes to tolerate.
        /// </summary>
        public int? LateArrivalMinuteTolerance { get; set; }

        /// <summary>
        /// Early leaves within minutes to tolerate.
        /// </summary>
        public int? EarlyLeaveMinuteTolerance { get; set; }

        /// <summary>
        /// Is employees allowed to start working earlier 
        /// before the shift beginning time and enter time clearly?
        /// </summary>
        public bool IsOvertimeBeforeShiftBeginningEnabled { get; set; }

        /// <summary>
        /// Time to take the early leaving time as overtime.
        /// </summary>
        public DateTime? OvertimeBeforeShiftBeginningTime { get; set; }

        /// <summary>
        /// Is employees allowed to stay after the shift ending time?
        /// </summary>
        public bool IsOvertimeAfterShiftEndingEnabled { get; set; }

        /// <summary>
        /// And if so is it recorded as overtime?
        ///Time to take the late leaving time as overtime.
        /// </summary>
        public DateTime? OvertimeAfterShiftEndingTime { get; set; }

        /// <summary>
        /// Daily fund hours required.
        /// </summary>
        public int? DailyFundHours { get; set; }

        /// <summary>
        /// Type of employee shift
        /// </summary>
        public ShiftType ShiftType { get; set; }
    }
}
