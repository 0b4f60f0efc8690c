/*
 * Adds an optional date and a list of daily report rows to the inherited working-time highlight
 * logic.
 */
using System;
using System.Collections.Generic;
using IXDELOR.ERV.Reports;
using IXDELOR.ERV.Reports.Dtos;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class DailyReportViewModel : ReportBaseViewModel
    {
        public DateTime? Date { get; set; }

        public List<DailyReportDto> DailyReports { get; set; }
    }
}
