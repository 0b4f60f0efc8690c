/*
 * Turns one day's shift calculation into a report row, and turns a list of such rows into an Excel
 * workbook built from an embedded template. Generate fills in the date and employee, then sorts
 * worked hours into buckets: holiday, Sunday, or ordinary day. It adds overtime afterwards and
 * finishes with SetTotal, which sums every bucket. The private setters copy tick counts from the
 * calculation into the report. GenerateFile writes header cells, one row per report from row 6, a
 * bold totals row and signature labels, then returns the saved workbook as a rewound in-memory
 * stream.
 */
using IXDELOR.ERV.Reports.Dtos;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Holidays;
using System;
using IXDELOR.ERV.Common.Extensions;
using OfficeOpenXml;
using System.IO;
using System.Linq;
using OfficeOpenXml.Style;
using System.Collections.Generic;
using System.Reflection;

namespace IXDELOR.ERV.Reports.Generators
{
    public class WorkingTimeReportGenerator
    {
        /// <summary>
        /// The row always carries the date and the employee's id and name. Time fields are filled
        /// only when a calculation is given.
        /// </summary>
        public WorkingTimeReportDto Generate(ShiftCalculation calculation, Employee employee, Holiday holiday, DateTime date)
        {
            WorkingTimeReportDto workingTimeReport = new WorkingTimeReportDto
            {
                Date = date,
                EmployeeId = employee.Id,
                EmployeeNameAndSurname = employee.NameAndSurname
            };

            // With no calculation, the row keeps null start and end times and default buckets, and
            // SetTotal is not called, so Total keeps its default too.
            if (calculation == null)
            {
                return workingTimeReport;
            }

            // The calculation's stored times are TimeSpan offsets added to its date. For example,
            // an end offset of 1.02:00 lands at 02:00 on the next day.
            workingTimeReport.StartOfWork = calculation.Date.Add(calculation.StartOfWork);
            workingTimeReport.EndOfWork = calculation.Date.Add(calculation.EndOfWork);

            // TotalDailyWorkingTime includes overtime and is kept apart from the bucket fields
            // that SetTotal adds up.
            SetTotalDailyWorkingTime(workingTimeReport, calculation);

            // The holiday check comes before the Sunday check, so a holiday that falls on a Sunday
            // follows the holiday rules, including the paid credit.
            if (holiday != null)
            {
                workingTimeReport.HolidayId = holiday.Id;
                workingTimeReport.HolidayName = holiday.Name;

                if (calculation.TotalWorkingTime.Ticks > 0)
                {
                    SetHolidayAndDayOfWork(workingTimeReport, calculation);
                }
                else
                {
                    // A holiday with no worked time is credited a fixed 8 hours, stored as ticks,
                    // as a paid non-working day.
                    workingTimeReport.PaidNonWorkingDaysAndHolidays = new TimeSpan(8, 0, 0).Ticks;
                }
            }
            else if (calculation.Date.DayOfWeek == DayOfWeek.Sunday)
            {
                // A Sunday with no worked time leaves every bucket at its default and gets no paid
                // credit, unlike a holiday.
                if (calculation.TotalWorkingTime.Ticks > 0)
                {
                    SetHolidayAndDayOfWork(workingTimeReport, calculation);
                }
            }
            else
            {
                // Only ordinary days reach this branch, so DailyWork and NightWork are never set
                // for holidays or Sundays.
                SetWork(workingTimeReport, calculation);
            }

            // Overtime is recorded whatever branch ran above, so overtime on a holiday still goes
            // into the ordinary overtime buckets.
            if (calculation.TotalOvertimeWorkingTime.Ticks > 0)
            {
                SetOvertime(workingTimeReport, calculation);
            }

            // This must run after every setter above, because it reads the buckets they fill.
            SetTotal(workingTimeReport);

            return workingTimeReport;
        }

        /// <summary>
        /// The reports must be non-empty, because First throws on an empty list. The returned
        /// stream belongs to the caller. The template and package are disposed when the method
        /// returns, after the content has been saved.
        /// </summary>
        public Stream GenerateFile(FileType fileType, List<WorkingTimeReportDto> reports, Employee employee)
        {
            // The template is read from the manifest resources of the assembly that holds
            // WorkingTimeReport. A wrong resource name gives a null stream.
            using var resource = Assembly.GetAssembly(typeof(WorkingTimeReport)).GetManifestResourceStream("IXDELOR.ERV.Reports.Templates.working_time.xlsx");
            using var excelPackage = new ExcelPackage(resource);

            // The worksheet is looked up by name, so the template must contain a sheet with
            // exactly this name.
            var workSheet = excelPackage.Workbook.Worksheets["Radno vrijeme"];
            // Rows 1–4 hold header values, and report rows start at row 6.
            var row = 6;
            var NAString = "-";

            var company = employee.Company;
            if (company != null)
            {
                workSheet.Cells[1, 3].Value = company.Name;
                workSheet.Cells[2, 3].Value = company.Address + ", " + company.PostalNumber + " " + company.City;
            }

            // The month and year in the header come only from the first report. For example, a
            // first report in month 3 shows "3/" followed by its year.
            var firstReportDate = reports.Select(r => r.Date).First();
            workSheet.Cells[3, 3].Value = $"{firstReportDate.Month}/{firstReportDate.Year}";
            workSheet.Cells[4, 3].Value = employee.NameAndSurname;

            foreach (var report in reports)
            {
                var col = 1;
                // The date and the abbreviated day name are written in one cell. The day-name text
                // follows the current culture.
                workSheet.Cells[row, col++].Value = report.Date.ToString("dd.MM.yyyy.") + report.Date.ToString("ddd");
                // Column 2 is skipped and left as the template has it, so the values run from
                // column 3 to column 29.
                col++;
                // Start and end are null for rows made without a calculation, and those cells show
                // the "-" marker.
                workSheet.Cells[row, col++].Value = report.StartOfWork?.ToHourMinString() ?? NAString;
                workSheet.Cells[row, col++].Value = report.EndOfWork?.ToHourMinString() ?? NAString;
                // From here, each duration field is passed as ticks to the extension, with "-" as
                // the fallback text. DailyWork lands in column 5.
                workSheet.Cells[row, col++].Value = report.DailyWork.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.OvertimeDailyWork.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.DailyWorkOnHolidayAndOnADayOf.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.NightWork.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.OvertimeNightWork.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.NightWorkOnHolidayAndOnADayOf.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursOfOutagesWithoutLaborersGuilt.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.FieldWork.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursOfStandby.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.DailyRest.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.WeekVacation.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.Vacation.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.PaidNonWorkingDaysAndHolidays.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.SickLeave.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.ComplicationsInPregnancy.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.MaternityLeave.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.ParentalLeave.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.PauseOfEmployment.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.UseOfOtherRightsInAccordanceWithOtherRegulations.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursOfPaidLeave.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursOfUnpaidLeave.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.AbsenceAtTheRequestOfTheWorker.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.AbsenceFromWorkWithoutAuthorization.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursSpentInStrike.ToHourMinString(NAString);
                workSheet.Cells[row, col++].Value = report.HoursOffOfWork.ToHourMinString(NAString);
                row++;
            }


            // The totals row sits directly below the last report row. Its label fills merged
            // columns 1–4.
            var sumaRange = workSheet.Cells[row, 1, row, 4];
            sumaRange.Merge = true;
            sumaRange.Style.Font.Bold = true;
            sumaRange.Style.HorizontalAlignment = ExcelHorizontalAlignment.Right;
            sumaRange.Value = "Zbroj: ";

            // Columns 5 to 29 match the per-row columns from DailyWork to HoursOffOfWork. Both
            // blocks must keep the same field order to stay aligned.
            var col1 = 5;
            var col2 = 29;

            {
                workSheet.Cells[row, col1, row, col2].Style.Font.Bold = true;
                // Each total is the sum of tick values over all reports, formatted by the
                // total-specific extension. Total and TotalDailyWorkingTime are not written to the
                // sheet.
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.DailyWork).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.OvertimeDailyWork).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.DailyWorkOnHolidayAndOnADayOf).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.NightWork).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.OvertimeNightWork).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.NightWorkOnHolidayAndOnADayOf).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursOfOutagesWithoutLaborersGuilt).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.FieldWork).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursOfStandby).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.DailyRest).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.WeekVacation).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.Vacation).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.PaidNonWorkingDaysAndHolidays).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.SickLeave).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.ComplicationsInPregnancy).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.MaternityLeave).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.ParentalLeave).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.PauseOfEmployment).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.UseOfOtherRightsInAccordanceWithOtherRegulations).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursOfPaidLeave).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursOfUnpaidLeave).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.AbsenceAtTheRequestOfTheWorker).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.AbsenceFromWorkWithoutAuthorization).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursSpentInStrike).ToTotalHourMinString(NAString);
                workSheet.Cells[row, col1++].Value = reports.Sum(r => r.HoursOffOfWork).ToTotalHourMinString(NAString);
            }

            // The signature labels go three rows below the totals, leaving two empty rows between
            // them.
            var temp = row + 3;

            // Three merged, centred label ranges are placed at columns 1–5, 10–15 and 20–25 of the
            // same row.
            var formulaCellRange1 = workSheet.Cells[temp, 1, temp, 5];
            formulaCellRange1.Merge = true;
            formulaCellRange1.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            formulaCellRange1.Value = "Podatke obradio:";

            var formulaCellRange2 = workSheet.Cells[temp, 10, temp, 15];
            formulaCellRange2.Merge = true;
            formulaCellRange2.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            formulaCellRange2.Value = "Podatke odobrio:";

            var formulaCellRange3 = workSheet.Cells[temp, 20, temp, 25];
            formulaCellRange3.Merge = true;
            formulaCellRange3.Style.HorizontalAlignment = ExcelHorizontalAlignment.Center;
            formulaCellRange3.Value = "Potpis zaposlenika:";

            // The stream is not disposed here because it is returned. Its position is reset to 0
            // after saving so the caller reads from the start.
            var stream = new MemoryStream();

            excelPackage.SaveAs(stream);
            stream.Position = 0;

            return stream;
        }

        private void SetTotalDailyWorkingTime(WorkingTimeReportDto workingTimeReport, ShiftCalculation calculation)
        {
            // For example, 8 hours of working time plus 2 hours of overtime gives the ticks for 10
            // hours.
            workingTimeReport.TotalDailyWorkingTime = calculation.TotalWorkingTime.Ticks + calculation.TotalOvertimeWorkingTime.Ticks;
        }

        /// <summary>
        /// Used for holidays and for Sundays with worked time. It puts day and night hours into the
        /// holiday and day-off buckets instead of the ordinary ones.
        /// </summary>
        private void SetHolidayAndDayOfWork(WorkingTimeReportDto workingTimeReport, ShiftCalculation calculation)
        {
            workingTimeReport.DailyWorkOnHolidayAndOnADayOf = calculation.DailyWork.Ticks;
            workingTimeReport.NightWorkOnHolidayAndOnADayOf = calculation.NightWork.Ticks;
        }

        private void SetWork(WorkingTimeReportDto workingTimeReport, ShiftCalculation calculation)
        {
            workingTimeReport.DailyWork = calculation.DailyWork.Ticks;
            workingTimeReport.NightWork = calculation.NightWork.Ticks;
        }

        /// <summary>
        /// Called only when total overtime is positive, so the overtime buckets otherwise keep
        /// their defaults.
        /// </summary>
        private void SetOvertime(WorkingTimeReportDto workingTimeReport, ShiftCalculation calculation)
        {
            workingTimeReport.OvertimeDailyWork = calculation.DailyOvertimeWork.Ticks;
            workingTimeReport.OvertimeNightWork = calculation.NightOvertimeWork.Ticks;
        }

        /// <summary>
        /// Total is the plain tick sum of every bucket field. For example, 7 hours of DailyWork and
        /// 1 hour of OvertimeDailyWork give the ticks for 8 hours. A holiday with no work gives 8
        /// hours through PaidNonWorkingDaysAndHolidays. TotalDailyWorkingTime is not part of the
        /// sum.
        /// </summary>
        public void SetTotal(WorkingTimeReportDto workingTimeReport)
        {
            workingTimeReport.Total = workingTimeReport.DailyWork
                                    + workingTimeReport.OvertimeDailyWork
                                    + workingTimeReport.DailyWorkOnHolidayAndOnADayOf
                                    + workingTimeReport.NightWork
                                    + workingTimeReport.OvertimeNightWork
                                    + workingTimeReport.NightWorkOnHolidayAndOnADayOf
                                    + workingTimeReport.HoursOfOutagesWithoutLaborersGuilt
                                    + workingTimeReport.FieldWork
                                    + workingTimeReport.HoursOfStandby
                                    + workingTimeReport.DailyRest
                                    + workingTimeReport.WeekVacation
                                    + workingTimeReport.Vacation
                                    + workingTimeReport.PaidNonWorkingDaysAndHolidays
                                    + workingTimeReport.SickLeave
                                    + workingTimeReport.ComplicationsInPregnancy
                                    + workingTimeReport.MaternityLeave
                                    + workingTimeReport.ParentalLeave
                                    + workingTimeReport.PauseOfEmployment
                                    + workingTimeReport.UseOfOtherRightsInAccordanceWithOtherRegulations
                                    + workingTimeReport.HoursOfPaidLeave
                                    + workingTimeReport.HoursOfUnpaidLeave
                                    + workingTimeReport.AbsenceAtTheRequestOfTheWorker
                                    + workingTimeReport.AbsenceFromWorkWithoutAuthorization
                                    + workingTimeReport.HoursSpentInStrike
                                    + workingTimeReport.HoursOffOfWork;
        }
    }
}
