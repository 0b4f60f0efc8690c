/*
 * One employee's figures for one day, with optional start and end times and separate working and
 * other durations.
 */
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class DailyReportDto
    {
        public int EmployeeId { get; set; }
        public int EmployeeNumber { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        public string EmployeeDepartmentName { get; set; }
        public DateTime Date { get; set; }
        public DateTime? StartOfWork { get; set; }
        public DateTime? EndOfWork { get; set; }
        public TimeSpan WorkingTime { get; set; }
        public TimeSpan OtherTime { get; set; }
        /// <summary>
        /// Computed on each read, never stored: WorkingTime 7:30 plus OtherTime 0:30 gives 8:00.
        /// </summary>
        public TimeSpan TotalTime { get { return WorkingTime + OtherTime; } }
    }
}
