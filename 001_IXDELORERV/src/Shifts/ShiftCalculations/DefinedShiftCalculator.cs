/*
 * Computes one day's work, overtime, late arrival and early leave for a shift with fixed beginning
 * and ending times. Calculate returns null when the shift day lacks either time or when no event
 * passes IsEventValid. Otherwise it sets ActualWork and then walks the valid events counted in
 * working time. Each event first adds its whole interval as work. Later steps move the parts
 * before shift start or after shift end out of work, and possibly into overtime. The first event
 * is checked for late arrival and the last for early leave.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.Dtos;
namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    public class DefinedShiftCalculator : ShiftCalculatorBase
    {
        public override ShiftCalculation Calculate(ShiftDay shiftDay, List<EmployeeEventDto> employeeEvents)
        {
            if (!shiftDay.ShiftBeginningTime.HasValue || !shiftDay.ShiftEndingTime.HasValue)
            {
                return null;
            }

            var validEvents = GetValidEvents(shiftDay, employeeEvents);
            if (validEvents.Count == 0)
            {
                return null;
            }

            var result = new ShiftCalculation();
            // ActualWork is summed from the full input list, not the filtered one, so events
            // outside the registration window still count here.
            SetActualWork(result, employeeEvents);

            // The first and last events are those counted in working time, the ones this loop
            // visits.
            var workingEvents = validEvents.Where(d => d.EventIsCalculatedInWorkingTime).ToList();
            foreach (var employeeEvent in workingEvents)
            {
                #region Step_1 Shift and Event Time Intervals

                // .Value is read without a check because IsEventValid passes an event only when
                // its lifted comparisons are true, and that requires both record times to be
                // present.
                var beginningTime = employeeEvent.BeginningRecordTime.Value.TimeOfDay;
                var endingTime = employeeEvent.EndingRecordTime.Value.TimeOfDay;
                var shiftBeginningTime = shiftDay.ShiftBeginningTime.Value.TimeOfDay;
                var shiftEndingTime = shiftDay.ShiftEndingTime.Value.TimeOfDay;

                #endregion

                #region Step_2 Increase the daily and overnight work time for the event interval

                IncreaseWorkingTime(result, beginningTime, endingTime);

                #endregion

                #region Step_3 Overtime arrivals before work

                // Any event that starts before shift beginning has that early part taken back out
                // of work. It is counted as overtime only if overtime before the shift is enabled
                // and the arrival is after the cutoff. Example: shift 08:00 and cutoff 07:00; an
                // arrival at 07:30 gives 30 minutes overtime and StartOfWork 07:30, while an
                // arrival at 06:30 gives none and StartOfWork 08:00.
                if (beginningTime.TotalHours < shiftBeginningTime.TotalHours)
                {
                    #region 3.1 Overtime recording

                    ReduceWorkingTime(result, beginningTime, shiftBeginningTime);

                    if (shiftDay.IsOvertimeBeforeShiftBeginningEnabled && shiftDay.OvertimeBeforeShiftBeginningTime != null
                                                                       && beginningTime > shiftDay.OvertimeBeforeShiftBeginningTime.Value.TimeOfDay)
                    {
                        IncreaseOvertime(result, beginningTime, shiftBeginningTime);

                        result.StartOfWork = beginningTime;
                    }

                    #endregion

                    #region 3.2 Not recording overtime

                    else
                    {
                        result.StartOfWork = shiftBeginningTime;
                    }

                    #endregion
                }

                #endregion

                #region Step_4 Normal attendance and late arrival

                else if (employeeEvent == workingEvents.First() && beginningTime.Ticks == shiftBeginningTime.Ticks)
                {
                    result.StartOfWork = shiftBeginningTime;
                }
                else if (employeeEvent == workingEvents.First() && beginningTime.TotalHours > shiftBeginningTime.TotalHours)
                {
                    #region 4.1 Late arrival over the limit

                    // A null tolerance makes this comparison false, so lateness then falls to the
                    // within-limit branch. Example: shift 08:00 and tolerance 10; an arrival at
                    // 08:15 gives 15 minutes late arrival and StartOfWork 08:15, while an arrival
                    // at 08:05 adds the missed 5 minutes as work and keeps StartOfWork at 08:00.
                    if ((beginningTime - shiftBeginningTime).TotalMinutes > shiftDay.LateArrivalMinuteTolerance)
                    {
                        SetLateArrival(result, shiftBeginningTime, beginningTime);

                        result.StartOfWork = beginningTime;
                    }

                    #endregion

                    #region 4.2 Late arrival within the limit

                    else
                    {
                        IncreaseWorkingTime(result, shiftBeginningTime, beginningTime);

                        result.StartOfWork = shiftBeginningTime;
                    }

                    #endregion
                }

                #endregion

                #region Step_5 Early leave and normal exit

                // Early leave is judged only on the last working event, so gaps between events are
                // never counted as early leave.
                if (employeeEvent == workingEvents.Last() && endingTime.TotalHours < shiftEndingTime.TotalHours)
                {
                    #region 5.1 Earling leavinge within the limit

                    // Here a null tolerance counts as within the limit. Example: shift end 17:00
                    // and tolerance 10; leaving at 16:55 adds 5 minutes of work and sets EndOfWork
                    // to 17:00, while leaving at 16:30 records 30 minutes early leave and sets
                    // EndOfWork to 16:30.
                    if (!shiftDay.EarlyLeaveMinuteTolerance.HasValue
                        || (shiftEndingTime - endingTime).TotalMinutes <= shiftDay.EarlyLeaveMinuteTolerance)
                    {
                        IncreaseWorkingTime(result, endingTime, shiftEndingTime);

                        result.EndOfWork = shiftEndingTime;
                    }

                    #endregion

                    #region 5.2 Early leave over the limit

                    else
                    {
                        SetEarlyLeave(result, endingTime, shiftEndingTime);

                        result.EndOfWork = endingTime;
                    }

                    #endregion
                }
                else if (employeeEvent == workingEvents.Last() && endingTime.Ticks == shiftEndingTime.Ticks)
                {
                    result.EndOfWork = shiftEndingTime;
                }

                #endregion

                #region Step_6 Late exit and overtime

                else if (endingTime.TotalHours > shiftEndingTime.TotalHours)
                {
                    #region 6.1 Overtime recording

                    // This branch ends the Step_5 else-if chain, so it is reached by any event,
                    // last or not, that ends after shift end. The part after shift end leaves work
                    // and becomes overtime only when overtime after the shift is enabled and the
                    // exit is after its cutoff.
                    ReduceWorkingTime(result, shiftEndingTime, endingTime);

                    if (shiftDay.IsOvertimeAfterShiftEndingEnabled && shiftDay.OvertimeAfterShiftEndingTime != null
                                                                   && endingTime > shiftDay.OvertimeAfterShiftEndingTime.Value.TimeOfDay)
                    {
                        IncreaseOvertime(result, shiftEndingTime, endingTime);

                        result.EndOfWork = endingTime;
                    }

                    #endregion

                    #region 6.2 Not recording overtime

                    else
                    {
                        result.EndOfWork = shiftEndingTime;
                    }

                    #endregion
                }

                #endregion
            }

            return result;
        }

        /// <summary>
        /// Keeps input order, which Calculate relies on when it treats the first and last working
        /// events as arrival and exit.
        /// </summary>
        private List<EmployeeEventDto> GetValidEvents(ShiftDay shiftDay, List<EmployeeEventDto> employeeEvents)
        {
            var validEvents = new List<EmployeeEventDto>();

            foreach (var employeeEvent in employeeEvents)
            {
                if (IsEventValid(employeeEvent, shiftDay))
                {
                    validEvents.Add(employeeEvent);
                }
            }

            return validEvents;
        }
        /// <summary>
        /// Accepts an event that begins between registration start and shift end and ends between
        /// shift beginning and registration end, all compared as times of day. A missing record
        /// time makes a comparison false and rejects the event.
        /// </summary>
        protected override bool IsEventValid(EmployeeEventDto employeeEvent, ShiftDay shiftDay)
        {
            //Defined shift day should have a registration start, registration end, shift beginning, shift ending time values
            if (!shiftDay.RegistrationStartTime.HasValue || !shiftDay.ShiftEndingTime.HasValue
                || !shiftDay.ShiftBeginningTime.HasValue || !shiftDay.RegistrationEndTime.HasValue)
            {
                return false;
            }
            //Event beginning and ending time should be inbetween registartaion start and registration end time
            if (employeeEvent.BeginningRecordTime?.TimeOfDay >= shiftDay.RegistrationStartTime.Value.TimeOfDay
                && employeeEvent.BeginningRecordTime?.TimeOfDay <= shiftDay.ShiftEndingTime.Value.TimeOfDay
                && employeeEvent.EndingRecordTime?.TimeOfDay >= shiftDay.ShiftBeginningTime.Value.TimeOfDay
                && employeeEvent.EndingRecordTime?.TimeOfDay <= shiftDay.RegistrationEndTime.Value.TimeOfDay)
            {
                return true;
            }

            return false;
        }
    }
}
