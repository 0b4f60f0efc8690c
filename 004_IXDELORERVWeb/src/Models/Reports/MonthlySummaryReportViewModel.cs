/*
 * Adds an optional date, a list of dates and a list of summary rows to the inherited highlight
 * logic.
 */
using System;
using System.Collections.Generic;
using IXDELOR.ERV.Reports.Dtos;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class MonthlySummaryReportViewModel : ReportBaseViewModel
    {
        public DateTime? Date { get; set; }

        public List<DateTime> Dates { get; set; }
        public List<MonthlySummaryReportDto> SummaryReports { get; set; }
    }
}
