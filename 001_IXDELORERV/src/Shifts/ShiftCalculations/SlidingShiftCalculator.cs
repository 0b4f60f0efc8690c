/*
 * Computes a day's work for a sliding shift, where no fixed beginning or ending applies. Events
 * are kept if they start after registration start and end before registration end. Each kept event
 * counted in working time adds its interval to day and night work. No lateness, early leave or
 * overtime is recorded, and the result is never null.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.Dtos;
namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    public class SlidingShiftCalculator : ShiftCalculatorBase
    {
        public override ShiftCalculation Calculate(ShiftDay shiftDay, List<EmployeeEventDto> employeeEvents)
        {
            var result = new ShiftCalculation();
            // ActualWork uses every passed event, including those later filtered out.
            SetActualWork(result, employeeEvents);

            #region Step_1 Filter valid events

            var validEvents = GetValidEvents(shiftDay, employeeEvents);

            #endregion

            foreach (var employeeEvent in validEvents.Where(d => d.EventIsCalculatedInWorkingTime))
            {
                #region Step_2 Incrase working time interva

                var beginningTime = employeeEvent.BeginningRecordTime.Value.TimeOfDay;
                var endingTime = employeeEvent.EndingRecordTime.Value.TimeOfDay;

                #endregion

                #region Step_3 Incrase daily and nightly work time

                IncreaseWorkingTime(result, beginningTime, endingTime);
                // Start is that of the first valid event; end is overwritten on each event, so it
                // is that of the last.
                if (employeeEvent == validEvents.First(d => d.EventIsCalculatedInWorkingTime))
                {
                    result.StartOfWork = beginningTime;
                }
                result.EndOfWork = endingTime;

                #endregion
            }

            return result;
        }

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

        protected override bool IsEventValid(EmployeeEventDto employeeEvent, ShiftDay shiftDay)
        {
            // Without both registration bounds no event is valid, so the result then holds only
            // ActualWork, with zero start, end and work.
            if (!shiftDay.RegistrationStartTime.HasValue || !shiftDay.RegistrationEndTime.HasValue)
            {
                return false;
            }

            // A null record time makes its comparison false, so events missing either time are
            // dropped before Calculate reads .Value.
            if (employeeEvent.BeginningRecordTime?.TimeOfDay >= shiftDay.RegistrationStartTime.Value.TimeOfDay
                && employeeEvent.EndingRecordTime?.TimeOfDay <= shiftDay.RegistrationEndTime.Value.TimeOfDay)
            {
                return true;
            }

            return false;
        }
    }
}
