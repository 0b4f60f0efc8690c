/*
 * Declares the synchronous reporting service contract: daily, monthly and working-time reports, a
 * working-time report file, and auto-filling or undoing working time.
 */
using Abp.Application.Services;
using IXDELOR.ERV.Reports.Dtos;
using System.Collections.Generic;

namespace IXDELOR.ERV.Reports
{
    public interface IReportAppService : IApplicationService
    {
        /// <summary>
        /// GetDailyReports and GetMonthlySummaryReports return lists, while the other report
        /// readers return a single DTO or output object.
        /// </summary>
        List<DailyReportDto> GetDailyReports(GetDailyReportsInput input);

        DayDetailsDto GetDayDetails(GetDayDetailsInput input);

        MonthlyReportDto GetMonthlyReport(GetMonthlyReportInput input);

        List<MonthlySummaryReportDto> GetMonthlySummaryReports(GetMonthlySummaryReportsInput input);

        GetWorkingTimeReportsOutput GetWorkingTimeReports(GetWorkingTimeReportsInput input);

        GetWorkingTimeReportFileOutput GetWorkingTimeReportFile(GetWorkingTimeReportFileInput input);

        /// <summary>
        /// These two are the only members that return nothing.
        /// </summary>
        void AutoFillWorkingTime(AutoFillWorkingTimeInput input);

        void UndoAutoFilledWorkingTime(UndoAutoFilledWorkingTimeInput input);
    }
}
