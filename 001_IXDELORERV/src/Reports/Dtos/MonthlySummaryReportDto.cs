/*
 * One employee's daily reports over a date range, with only the summed working time.
 */
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class MonthlySummaryReportDto
    {
        public DateTime BeginningDate { get; set; }
        public DateTime EndingDate { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        public List<DailyReportDto> DailyReports { get; set; }
        public TimeSpan TotalWorkingTime { get; set; }
    }
}
