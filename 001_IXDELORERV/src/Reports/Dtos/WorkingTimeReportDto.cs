/*
 * One day's working-time row for an employee, mapped from WorkingTimeReport with the inherited Id.
 * It holds optional holiday data, optional start and end times, and long counters, each one a
 * separate time category, plus their Total and a manual flag.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    [AutoMapFrom(typeof(WorkingTimeReport))]
    public class WorkingTimeReportDto : EntityDto
    {
        public DateTime Date { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        /// <summary>
        /// Null when the day is tied to no holiday; HolidayName is then expected to be empty as
        /// well.
        /// </summary>
        public int? HolidayId { get; set; }
        public string HolidayName { get; set; }
        public DateTime? StartOfWork { get; set; }
        public DateTime? EndOfWork { get; set; }
        /// <summary>
        /// This counter and the other long fields down to Total share one unit, which the code that
        /// fills WorkingTimeReport decides; nothing in this class converts them.
        /// </summary>
        public long HoursOfOutagesWithoutLaborersGuilt { get; set; }
        public long TotalDailyWorkingTime { get; set; }
        public long FieldWork { get; set; }
        public long HoursOfStandby { get; set; }
        public long DailyRest { get; set; }
        public long WeekVacation { get; set; }
        public long Vacation { get; set; }
        public long PaidNonWorkingDaysAndHolidays { get; set; }
        public long SickLeave { get; set; }
        public long ComplicationsInPregnancy { get; set; }
        public long MaternityLeave { get; set; }
        public long ParentalLeave { get; set; }
        public long PauseOfEmployment { get; set; }
        public long UseOfOtherRightsInAccordanceWithOtherRegulations { get; set; }
        public long HoursOfPaidLeave { get; set; }
        public long HoursOfUnpaidLeave { get; set; }
        public long AbsenceAtTheRequestOfTheWorker { get; set; }
        public long AbsenceFromWorkWithoutAuthorization { get; set; }
        public long HoursSpentInStrike { get; set; }
        public long HoursOffOfWork { get; set; }
        public long NightWork { get; set; }
        public long NightWorkOnHolidayAndOnADayOf { get; set; }
        public long OvertimeNightWork { get; set; }
        public long DailyWork { get; set; }
        public long DailyWorkOnHolidayAndOnADayOf { get; set; }
        public long OvertimeDailyWork { get; set; }
        /// <summary>
        /// Stored, not computed here, so it stays correct only if the filling code sums the
        /// counters.
        /// </summary>
        public long Total { get; set; }
        public bool IsManual { get; set; }
    }
}
