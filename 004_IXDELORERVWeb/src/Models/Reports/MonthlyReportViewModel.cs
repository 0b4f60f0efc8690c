/*
 * Adds an optional date, an optional employee id and one monthly report to the inherited highlight
 * logic.
 */
using System;
using IXDELOR.ERV.Reports.Dtos;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class MonthlyReportViewModel : ReportBaseViewModel
    {
        public DateTime? Date { get; set; }

        public int? EmployeeId { get; set; }

        public MonthlyReportDto MonthlyReport { get; set; }
    }
}
