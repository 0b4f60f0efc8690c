/*
 * Stores one per-day time breakdown for an employee in AppWorkingTimeReports, with optional start
 * and end stamps and an optional link to a Holiday. Each category of time has its own long
 * counter. ABP fills the creation and modification audit fields on save. Unlike Record, this
 * entity has no deletion auditing and no IsDeleted flag.
 */
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Holidays;
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXDELOR.ERV.Reports
{
    [Table("AppWorkingTimeReports")]
    public class WorkingTimeReport : Entity, ICreationAudited, IModificationAudited
    {
        public int EmployeeId { get; set; }
        /// <summary>
        /// Null means no Holiday row is linked for this date.
        /// </summary>
        public int? HolidayId { get; set; }
        public DateTime Date { get; set; }
        /// <summary>
        /// Both stamps may be null, so readers must handle a day without a start or an end.
        /// </summary>
        public DateTime? StartOfWork { get; set; }
        public DateTime? EndOfWork { get; set; }
        /// <summary>
        /// Every counter is a plain long. This class enforces no unit or range on it, and each
        /// counter is zero on a new instance.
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
        /// <summary>
        /// Night and day work are each split three ways: regular time, time on a holiday or day
        /// off, and overtime.
        /// </summary>
        public long NightWork { get; set; }
        public long NightWorkOnHolidayAndOnADayOf { get; set; }
        public long OvertimeNightWork { get; set; }
        public long DailyWork { get; set; }
        public long DailyWorkOnHolidayAndOnADayOf { get; set; }
        public long OvertimeDailyWork { get; set; }

        public DateTime CreationTime { get; set; }
        public long? CreatorUserId { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public long? LastModifierUserId { get; set; }

        /// <summary>
        /// These navigation properties match EmployeeId and HolidayId and are filled only when a
        /// query loads them.
        /// </summary>
        public Employee Employee { get; set; }
        public Holiday Holiday { get; set; }
    }
}
