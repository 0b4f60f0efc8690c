/*
 * One employee's daily reports over a date range with summed times. Unlike DailyReportDto,
 * TotalTime here is settable, so the code filling it must set it.
 */
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class MonthlyReportDto
    {
        public DateTime BeginningDate { get; set; }
        public DateTime EndingDate { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        public List<DailyReportDto> DailyReports { get; set; }
        public TimeSpan TotalWorkingTime { get; set; }
        public TimeSpan TotalOtherTime { get; set; }
        public TimeSpan TotalTime { get; set; }
    }
}
