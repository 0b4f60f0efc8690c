/*
 * Computes a day's work when the shift has no set times. StartOfWork and EndOfWork come from the
 * first and last events counted in working time, in list order. Each such event with both record
 * times adds its interval to day and night work. It returns null when the first working event has
 * no beginning or the last has no ending, which includes the case where there are none.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.Dtos;
namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    public class UndefinedShiftCalculator : ShiftCalculatorBase
    {
        public override ShiftCalculation Calculate(ShiftDay shiftDay, List<EmployeeEventDto> employeeEvents)
        {
            var result = new ShiftCalculation();

            #region Step_1 Event record times 

            var firstEvent = employeeEvents.FirstOrDefault(d => d.EventIsCalculatedInWorkingTime);
            var lastEvent = employeeEvents.LastOrDefault(d => d.EventIsCalculatedInWorkingTime);
            // Example: events A 09:00–12:00 and B 13:00 with no ending give null, because the last
            // working event B has no ending even though A is complete.
            if (firstEvent?.BeginningRecordTime == null || lastEvent?.EndingRecordTime == null)
            {
                return null;
            }
            result.StartOfWork = firstEvent.BeginningRecordTime.Value.TimeOfDay;
            result.EndOfWork = lastEvent.EndingRecordTime.Value.TimeOfDay;

            #endregion

            SetActualWork(result, employeeEvents);

            // All events with both record times are used; the shift day is never consulted, which
            // is why IsEventValid always accepts.
            foreach (var employeeEvent in employeeEvents.Where(d => d.EventIsCalculatedInWorkingTime && d.BeginningRecordTime.HasValue && d.EndingRecordTime.HasValue))
            {
                #region Step_2 Incrase working time interva

                var beginningTime = employeeEvent.BeginningRecordTime.Value.TimeOfDay;
                var endingTime = employeeEvent.EndingRecordTime.Value.TimeOfDay;

                #endregion

                #region Step_3 Incrase daily and nightly work time

                IncreaseWorkingTime(result, beginningTime, endingTime);
                #endregion
            }

            return result;
        }

        protected override bool IsEventValid(EmployeeEventDto employeeEvent, ShiftDay shiftDay)
        {
            return true;
        }
    }
}
