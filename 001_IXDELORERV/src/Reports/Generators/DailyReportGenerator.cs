/*
 * Builds one employee's daily report, either from recorded events or from a shift calculation.
 * Both public overloads work out start and end of work plus time totals, then pass them to one
 * private builder that copies the employee fields into the report.
 */
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Reports.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Reports.Generators
{
    public class DailyReportGenerator
    {
        public DailyReportDto Generate(EmployeeDto employee, List<EmployeeEventDto> employeeEvents, System.DateTime date)
        {
            // Start is the earliest BeginningRecordTime and end the latest EndingRecordTime across
            // all events, so they may come from different events. An empty list gives null for
            // both.
            var startOfWork = employeeEvents.OrderBy(e => e.BeginningRecordTime).FirstOrDefault()?.BeginningRecordTime;
            var endOfWork = employeeEvents.OrderByDescending(e => e.EndingRecordTime).FirstOrDefault()?.EndingRecordTime;

            // Events flagged as counted in working time are summed here, and every other event
            // goes to other time. An empty list gives zero for both totals.
            var workingTimeTicks = employeeEvents
                .Where(e => e.EventIsCalculatedInWorkingTime)
                .Sum(e => e.TotalTime.Ticks);
            var otherTimeTicks = employeeEvents
                .Where(e => !e.EventIsCalculatedInWorkingTime)
                .Sum(e => e.TotalTime.Ticks);

            var workignTime = System.TimeSpan.FromTicks(workingTimeTicks);
            var otherTime = System.TimeSpan.FromTicks(otherTimeTicks);

            var dailyReport = CreateDailyReport(employee, date, startOfWork, endOfWork, workignTime, otherTime);

            return dailyReport;
        }

        public DailyReportDto Generate(EmployeeDto employee, ShiftCalculation shiftCalculation, System.DateTime date)
        {
            // The shift offsets are added to the given date. For example, a StartOfWork of 8 hours
            // gives 08:00 on that day when the date has no time of day.
            var startOfWork = date + shiftCalculation.StartOfWork;
            var endOfWork = date + shiftCalculation.EndOfWork;
            var workingTime = shiftCalculation.TotalWorkingTime;

            // Passing default means the other time is TimeSpan.Zero, because a shift calculation
            // supplies only working time.
            var dailyReport = CreateDailyReport(employee, date, startOfWork, endOfWork, workingTime, default);

            return dailyReport;
        }

        private DailyReportDto CreateDailyReport(EmployeeDto employee, System.DateTime date, 
            System.DateTime? startOfWork, System.DateTime? endOfWork, 
            System.TimeSpan workingTime, System.TimeSpan otherTime)
        {
            var dailyReport = new DailyReportDto
            {
                EmployeeId = employee.Id,
                EmployeeNumber = employee.Number,
                EmployeeNameAndSurname = employee.NameAndSurname,
                EmployeeDepartmentName = employee.DepartmentName,
                Date = date,
                StartOfWork = startOfWork,
                EndOfWork = endOfWork,
                WorkingTime = workingTime,
                OtherTime = otherTime
            };

            return dailyReport;
        }
    }
}
