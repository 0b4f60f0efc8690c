/*
 * Header fields and per-day rows of a working-time report, with a long total beside them.
 */
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetWorkingTimeReportsOutput
    {
        public DateTime Date { get; set; }
        public string CompanyName { get; set; }
        public string CompanyHeadquarter { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        public List<WorkingTimeReportDto> WorkingTimeReports { get; set; }
        public long TotalWorkingReportTimes { get; set; }
    }
}
