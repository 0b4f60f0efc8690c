/*
 * Serves the attendance report pages: daily, per-employee day details, monthly, monthly summary
 * and working time. It also provides an Excel export and the auto-fill and undo actions for
 * working time. Every report action takes its date from the query string, and a missing or
 * unparsable date falls back to the current local time, so a bare link shows the current day or
 * month. Reports tied to one employee are fetched only when an employee id is given, so the page
 * can first render without one. The two POST actions catch ABP validation errors, show them as a
 * danger message and redirect to WorkingTime for the month they worked on.
 */
using Abp.AspNetCore.Mvc.Authorization;
using Abp.Runtime.Validation;
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Reports;
using IXDELOR.ERV.Reports.Dtos;
using IXDELOR.ERV.Reports.Generators;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Reports;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class ReportsController : ERVControllerBase
    {
        private readonly IReportAppService _reportAppService;

        public ReportsController(IReportAppService reportAppService)
        {
            _reportAppService = reportAppService;
        }

        public IActionResult Daily(string date)
        {
            // DateTime.Now keeps the time of day, and that full value is what the service
            // receives.
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            var model = new DailyReportViewModel
            {
                Date = dateTime,
                DailyReports = _reportAppService.GetDailyReports(new GetDailyReportsInput
                {
                    Date = dateTime
                })
            };

            return View(model);
        }

        /// <summary>
        /// employeeId is not nullable, so a request without it binds to 0 and 0 is still passed to
        /// the service.
        /// </summary>
        public IActionResult DayDetails(string date, int employeeId)
        {
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            var input = new GetDayDetailsInput
            {
                Date = dateTime,
                EmployeeId = employeeId
            };

            var reports = _reportAppService.GetDayDetails(input);
            var model = new DayDetailsViewModel
            {
                Details = reports
            };
            
            return View(model);
        }

        public IActionResult Monthly(string date, int? employeeId)
        {
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            var model = new MonthlyReportViewModel
            {
                Date = dateTime,
                EmployeeId = employeeId
            };
            
            // Without an employee, MonthlyReport stays unset on the model. The ?? 0 below only
            // covers a value already checked to exist.
            if (employeeId.HasValue)
            {
                var input = new GetMonthlyReportInput
                {
                    Date = dateTime,
                    EmployeeId = employeeId ?? 0
                };
                model.MonthlyReport = _reportAppService.GetMonthlyReport(input);
            }

            return View(model);
        }

        public IActionResult MonthlySummary(string date)
        {
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            var summaryReports = _reportAppService.GetMonthlySummaryReports(new GetMonthlySummaryReportsInput
            {
                Date = dateTime
            });

            var model = new MonthlySummaryReportViewModel
            {
                Date = dateTime,
                SummaryReports = summaryReports,
                Dates = new List<DateTime>()
            };

            // The day columns run from the first summary report's BeginningDate to its EndingDate
            // via EachDay. With no reports, Dates stays empty.
            if (model.SummaryReports.Count > 0)
            {
                var first = model.SummaryReports.First();
                foreach (DateTime eachDay in first.BeginningDate.EachDay(first.EndingDate))
                {
                    model.Dates.Add(eachDay);
                }
            }

            return View(model);
        }

        public IActionResult WorkingTime(string date, int? employeeId)
        {
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            // Both forms are prefilled for the month containing the chosen date and for the
            // selected employee. With no employee, each list holds the single id 0.
            var model = new WorkingTimeViewModel
            {
                Date = dateTime,
                EmployeeId = employeeId,
                AutoFill = new AutoFillWorkingTimeInput
                {
                    EmployeeIds = new List<int>{employeeId.GetValueOrDefault(0)},
                    BeginnningDate = dateTime.SetToMonthBeginning(),
                    EndingDate = dateTime.Date.SetToMonthEnding()
                },
                AutoFillUndo = new UndoAutoFilledWorkingTimeInput
                {
                    EmployeeIds = new List<int>{employeeId.GetValueOrDefault(0)},
                    BeginnningDate = dateTime.SetToMonthBeginning(),
                    EndingDate = dateTime.Date.SetToMonthEnding()
                }
            };

            // Only with an employee is the report fetched; otherwise the view gets the model with
            // WorkingTimeReport unset.
            if (employeeId.HasValue)
            {
                var input = new GetWorkingTimeReportsInput
                {
                    Date = dateTime,
                    EmployeeId = employeeId.Value
                };

                model.WorkingTimeReport = _reportAppService.GetWorkingTimeReports(input);
            }

            return View(model);
        }

        public IActionResult WorkingTimeDownload(string date, int employeeId)
        {
            if (!DateTime.TryParse(date, out var dateTime))
            {
                dateTime = DateTime.Now;
            }

            // FileType.Excel matches the spreadsheet MIME type given to File. The service supplies
            // both the stream and the download file name.
            var input = new GetWorkingTimeReportFileInput
            {
                Date = dateTime,
                EmployeeId = employeeId,
                FileType = FileType.Excel
            };

            var response = _reportAppService.GetWorkingTimeReportFile(input);
            
            return File(response.Stream, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.FileName);
        }

        /// <summary>
        /// DisableValidation turns off ABP's automatic validation of the posted model for this
        /// action. Validation errors raised by the service call are then caught below and shown as
        /// a message instead of failing the request.
        /// </summary>
        [HttpPost]
        [DisableValidation]
        public IActionResult WorkingTimeAutoFill(WorkingTimeViewModel model)
        {
            var input = model.AutoFill;
            string date;
            
            try
            {
                _reportAppService.AutoFillWorkingTime(input);
                this.SetSuccessMessage(L("Message_DataUpdateSuccess"));
            }
            catch (AbpValidationException ex)
            {
                // All validation errors are joined into one comma-separated message.
                var validationErrors = string.Join(", ", ex.ValidationErrors);
                this.SetDangerMessage(validationErrors);
            }

            // The redirect goes to the first day of the submitted BeginnningDate's month; a
            // BeginnningDate of 14 March gives 1 March, formatted for the current culture. Only
            // the date is passed, so the page opens with no employee selected.
            var month = new DateTime(input.BeginnningDate.Year, input.BeginnningDate.Month, 1);
            date = month.ToShortDateString();

            return RedirectToAction(nameof(WorkingTime), new { date = date });
        }

        [HttpPost]
        [DisableValidation]
        public IActionResult WorkingTimeAutoFillUndo(WorkingTimeViewModel model)
        {
            // Works like WorkingTimeAutoFill but with the undo input, with the same error handling
            // and the same first-of-month redirect.
            var input = model.AutoFillUndo;
            string date;
            
            try
            {
                _reportAppService.UndoAutoFilledWorkingTime(input);
                this.SetSuccessMessage(L("Message_DataUpdateSuccess"));
            }
            catch (AbpValidationException ex)
            {
                var validationErrors = string.Join(", ", ex.ValidationErrors);
                this.SetDangerMessage(validationErrors);
            }

            var month = new DateTime(input.BeginnningDate.Year, input.BeginnningDate.Month, 1);
            date = month.ToShortDateString();

            return RedirectToAction(nameof(WorkingTime), new { date = date });
        }
    }
}
