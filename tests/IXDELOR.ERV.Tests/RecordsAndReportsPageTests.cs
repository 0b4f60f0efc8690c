/*
 * Exercises the records and reports pages end to end through a signed-in client of the shared site
 * fixture, and calls the shift calculators and the working time report generator directly. Page
 * tests create their employees, devices, shifts and events through TestData and resolved app
 * services, and remove them afterwards so other tests on the fixture see no leftovers. Search
 * reads the records grid's JSON endpoint, Punch appends punches to the terminal data for a port,
 * and WithWorkedDay wraps a test body in a prepared defined-shift day. Calculator tests build
 * their shift days and events from hour numbers through H, T and Event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Abp.Domain.Repositories;
using Abp.Threading.BackgroundWorkers;
using Abp.Threading.Timers;
using Abp.UI;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Workers;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Holidays;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Records.Dtos;
using IXDELOR.ERV.Reports;
using IXDELOR.ERV.Reports.Generators;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using Newtonsoft.Json.Linq;
using OfficeOpenXml;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// xUnit gives every class in the Site collection the same SiteFixture and runs those tests one
    /// after another, not in parallel.
    /// </summary>
    [Collection("Site")]
    public class RecordsAndReportsPageTests
    {
        private readonly SiteFixture _site;

        public RecordsAndReportsPageTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public async Task Manual_record_is_found_by_each_filter_and_edited_back_to_day_details()
        {
            // The employee number is unique to this test, and DeleteEmployees in finally removes
            // the employee by that same number.
            var employeeId = TestData.AddEmployee(_site, 701, "Marta Filter");
            try
            {
                var client = await _site.SignedInClient();
                // Date and time of day are posted as separate fields, and the grid check below
                // shows the record stored at 09:30 of that day.
                var saved = await client.PostForm("/Records/New", "/Records/New", new Dictionary<string, string>
                {
                    ["Record.EmployeeId"] = employeeId.ToString(), ["Record.AttendanceStatusId"] = "1",
                    ["Record.CreationTime"] = "2026-10-05", ["RecordTime"] = "09:30"
                });
                Assert.Equal("/Records", saved.Headers.Location.OriginalString);

                // The single match shows the date as day. month. year. with seconds, and is
                // flagged as entered by hand.
                var found = Assert.Single(await Search(client, "Marta Filter"));
                Assert.Equal("05. 10. 2026. 09:30:00", (string)found["recordDate"]);
                Assert.True((bool)found["isManual"]);
                // A range around the record's day finds it, while a start after it, an end before
                // it or an unknown name finds nothing.
                Assert.Single(await Search(client, "Marta Filter", "2026-10-05", "2026-10-05"));
                Assert.Empty(await Search(client, "Marta Filter", "2026-10-06"));
                Assert.Empty(await Search(client, "Marta Filter", "", "2026-10-04"));
                Assert.Empty(await Search(client, "Nitko Takav"));
                // Ordering by the actions column instead of recordDate must still return the row.
                Assert.Single(await Search(client, "Marta Filter", column: "actions"));

                var id = (int)found["recordId"];
                // With redirect=true and IsCalledFromDayDetails set, the saved edit sends the user
                // to the day details report for the date instead of the records list.
                var edited = await client.PostForm($"/Records/Edit/{id}?redirect=true", $"/Records/Edit/{id}", new Dictionary<string, string>
                {
                    ["IsCalledFromDayDetails"] = "true", ["Record.EmployeeId"] = employeeId.ToString(), ["Record.AttendanceStatusId"] = "2",
                    ["Record.CreationTime"] = "2026-10-05", ["RecordTime"] = "10:45"
                });
                Assert.StartsWith("/Reports/DayDetails?date=", edited.Headers.Location.OriginalString);
                var details = await client.GetPage(edited.Headers.Location.OriginalString);
                // The day details page shows the new time and the name of status 2, proving the
                // edit was stored.
                Assert.Contains("<td>10:45:00</td>", details);
                Assert.Contains("<td>Odlazak</td>", details);
            }
            finally
            {
                TestData.DeleteEmployees(_site, 701);
            }
        }

        [Fact]
        public void A_second_record_of_an_employee_at_the_same_time_is_refused()
        {
            // The same employee, status and time are created twice. The first create succeeds, and
            // the second throws UserFriendlyException whose Details carry the refusal message.
            var employeeId = TestData.AddEmployee(_site, 541, "Marko Marić");
            var records = _site.Resolve<IRecordAppService>();
            var input = new CreateUpdateRecordInput { EmployeeId = employeeId, AttendanceStatusId = 1, CreationTime = new DateTime(2026, 11, 3, 8, 0, 0) };

            _site.AsAdmin(() => records.Create(input));
            var refused = Assert.Throws<UserFriendlyException>(() => _site.AsAdmin(() => records.Create(input)));
            Assert.Equal("Zapis za tog zaposlenika u to vrijeme već postoji.", refused.Details);

            TestData.DeleteEmployees(_site, 541);
        }

        [Fact]
        public async Task Records_downloaded_from_a_terminal_by_its_button_appear_in_the_grid_with_mapped_statuses()
        {
            // Each terminal test uses its own port, so its device and punches stay apart from
            // other tests.
            const int port = 4702;
            var deviceId = TestData.AddDevice(_site, port);
            TestData.AddEmployee(_site, 702, "Goran Terminal");
            // Three punches with in/out modes 0, 2 and 1. The grid, ordered by time, lists them
            // under the three expected status names, so each mode maps to its own status.
            Punch(port, "702", (0, "2026-10-06T07:50:00"), (2, "2026-10-06T12:00:00"), (1, "2026-10-06T15:30:00"));
            try
            {
                var client = await _site.SignedInClient();
                // The records page renders a download button tagged with the device id.
                Assert.Contains($"data-download=\"{deviceId}\"", await client.GetPage("/Records"));

                // The button's action posts the device id as a JSON body to /Records/Download.
                var downloaded = await client.PostJson("/Records", "/Records/Download", deviceId.ToString());
                Assert.Equal(HttpStatusCode.OK, downloaded.StatusCode);

                var rows = await Search(client, "Goran Terminal");
                Assert.Equal(new[] { "Dolazak", "Početak pauze", "Odlazak" }, rows.Select(r => (string)r["attendanceStatusName"]));
                // Each downloaded row names the device it came from, and the device is named after
                // its port.
                Assert.All(rows, r => Assert.Equal("Terminal " + port, (string)r["deviceName"]));
            }
            finally
            {
                TestData.DeleteEmployees(_site, 702);
                _site.AsAdmin(() => _site.Resolve<IRepository<Device>>().Delete(deviceId));
            }
        }

        [Fact]
        public void The_worker_runs_every_120_seconds_and_downloads_every_terminal()
        {
            const int port = 4703;
            var deviceId = TestData.AddDevice(_site, port);
            var employeeId = TestData.AddEmployee(_site, 703, "Vedran Worker");
            Punch(port, "703", (0, "2026-10-07T08:00:00"));
            try
            {
                // The timer is read from the non-public Timer field of
                // PeriodicBackgroundWorkerBase by reflection, and 120000 ms is the 120 seconds in
                // the test name.
                var worker = _site.Resolve<DownloadDeviceRecordsWorker>();
                var timer = (AbpTimer)typeof(PeriodicBackgroundWorkerBase).GetField("Timer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(worker);
                Assert.Equal(120000, timer.Period);
                // IsRunning shows the worker was started along with the site.
                Assert.True(worker.IsRunning);

                // DoWork is invoked by reflection instead of waiting for the timer, so the
                // download happens at once.
                worker.GetType().GetMethod("DoWork", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(worker, null);

                // Single both checks that exactly one record was made for the employee and fetches
                // it.
                var record = _site.AsAdmin(() => _site.Resolve<IRepository<Records.Record>>().Single(r => r.EmployeeId == employeeId));
                Assert.Equal(new DateTime(2026, 10, 7, 8, 0, 0), record.CreationTime);
            }
            finally
            {
                TestData.DeleteEmployees(_site, 703);
                _site.AsAdmin(() => _site.Resolve<IRepository<Device>>().Delete(deviceId));
            }
        }

        [Fact]
        public Task Daily_monthly_and_day_details_reports_show_the_worked_time()
        {
            return WithWorkedDay(704, "Petar Smjena", async employeeId =>
            {
                var client = await _site.SignedInClient();

                // The regex cuts out the daily report row from the employee number cell to the
                // row's end. It shows 07:55 and 16:10, and 08:15 worked, which is the full span
                // from 07:55 to 16:10.
                var daily = Regex.Match(await client.GetPage("/Reports/Daily?date=2026-11-04"), @"<td>704</td>.*?</tr>", RegexOptions.Singleline).Value;
                Assert.Contains("<td>07:55</td>", daily);
                Assert.Contains("<td>16:10</td>", daily);
                Assert.Contains(">08:15</td>", daily);

                var monthly = await client.GetPage($"/Reports/Monthly?date=2026-11-01&employeeId={employeeId}");
                // The day's row in the monthly report carries 08:15, and the <th> total repeats it
                // because this is the only worked day.
                Assert.Contains(">08:15</td>", Regex.Match(monthly, @"04\.11\.</a>.*?</tr>", RegexOptions.Singleline).Value);
                Assert.Contains("<th>08:15</th>", monthly);

                var summary = await client.GetPage("/Reports/MonthlySummary?date=2026-11-01");
                // The monthly summary row is found by the employee's link text.
                Assert.Contains(">08:15</td>", Regex.Match(summary, @"Petar Smjena</a>.*?</tr>", RegexOptions.Singleline).Value);

                var details = await client.GetPage($"/Reports/DayDetails?date=2026-11-04&employeeId={employeeId}");
                // Day details names the shift, shows 08:00, and links to a new record form
                // prefilled with the employee and date.
                Assert.Contains("<dd>Smjena 704</dd>", details);
                Assert.Contains("<dd>08:00</dd>", details);
                Assert.Contains($"/Records/New?employeeId={employeeId}&date=2026-11-04", details);
            });
        }

        [Fact]
        public async Task Working_time_is_auto_filled_for_the_month_and_undone()
        {
            var employeeId = TestData.AddEmployee(_site, 705, "Iva Popuna");
            try
            {
                var client = await _site.SignedInClient();
                var page = $"/Reports/WorkingTime?date=2026-10-01&employeeId={employeeId}";
                var filled = await client.PostForm(page, "/Reports/WorkingTimeAutoFill", new Dictionary<string, string>
                {
                    ["AutoFill.EmployeeIds"] = employeeId.ToString(), ["AutoFill.BeginnningDate"] = "2026-10-01",
                    ["AutoFill.EndingDate"] = "2026-10-31", ["AutoFill.StartOfWork"] = "07:00", ["AutoFill.EndOfWork"] = "15:00"
                });
                // A redirect means the auto-fill was accepted.
                Assert.Equal(HttpStatusCode.Redirect, filled.StatusCode);
                // October 2026 has 22 working days, each filled with 8 hours.
                Assert.Contains("<th>176:00</th>", await client.GetPage(page));

                // Undo over the same range removes every WorkingTimeReport of the employee, and
                // the page total falls back to a dash.
                await client.PostForm(page, "/Reports/WorkingTimeAutoFillUndo", new Dictionary<string, string>
                {
                    ["AutoFillUndo.EmployeeIds"] = employeeId.ToString(), ["AutoFillUndo.BeginnningDate"] = "2026-10-01", ["AutoFillUndo.EndingDate"] = "2026-10-31"
                });
                Assert.Equal(0, _site.AsAdmin(() => _site.Resolve<IRepository<WorkingTimeReport>>().Count(w => w.EmployeeId == employeeId)));
                Assert.Contains("<th>-</th>", await client.GetPage(page));

                // A day from 14:00 to 02:00 runs past midnight: 8 hours by day and 4 by night.
                await client.PostForm(page, "/Reports/WorkingTimeAutoFill", new Dictionary<string, string>
                {
                    ["AutoFill.EmployeeIds"] = employeeId.ToString(), ["AutoFill.BeginnningDate"] = "2026-10-01",
                    ["AutoFill.EndingDate"] = "2026-10-01", ["AutoFill.StartOfWork"] = "14:00", ["AutoFill.EndOfWork"] = "02:00"
                });
                // The report stores DailyWork and NightWork as tick counts, so Ticks converts them
                // before the comparison.
                var night = _site.AsAdmin(() => _site.Resolve<IRepository<WorkingTimeReport>>().Single(w => w.EmployeeId == employeeId));
                Assert.Equal((H(8), H(4)), (Ticks(night.DailyWork), Ticks(night.NightWork)));
            }
            finally
            {
                TestData.DeleteEmployees(_site, 705);
            }
        }

        [Fact]
        public Task Working_time_download_is_an_xlsx_with_the_employees_days()
        {
            return WithWorkedDay(706, "Ana Excel", async employeeId =>
            {
                var client = await _site.SignedInClient();
                // The raw HttpClient is used because the body is a workbook stream, not an HTML
                // page.
                var response = await client.Http.GetAsync($"/Reports/WorkingTimeDownload?date=2026-11-04&employeeId={employeeId}");
                Assert.Equal("application/vnd.openxmlformats-officedocument.spreadsheetml.sheet", response.Content.Headers.ContentType.MediaType);

                // The workbook is opened from the response stream, and its sheet is looked up by
                // name.
                using var package = new ExcelPackage(await response.Content.ReadAsStreamAsync());
                var sheet = package.Workbook.Worksheets["Radno vrijeme"];
                // Column C holds the month in row 3, the employee in row 4 and the first column
                // header in row 5.
                Assert.Equal("11/2026", sheet.Cells[3, 3].Value);
                Assert.Equal("Ana Excel", sheet.Cells[4, 3].Value);
                Assert.Equal("Početak rada", sheet.Cells[5, 3].Value);
                // Row 6 is 1 November, so 4 November is row 9; November's 30 days end in row 35.
                Assert.StartsWith("04.11.2026.", (string)sheet.Cells[9, 1].Value);
                // Columns C, D and E of the day's row hold 08:00, 16:00 and 08:00, not the punch
                // times 07:55 and 16:10 that the daily report shows.
                Assert.Equal(new object[] { "08:00", "16:00", "08:00" }, new[] { sheet.Cells[9, 3].Value, sheet.Cells[9, 4].Value, sheet.Cells[9, 5].Value });
                // Row 36 follows the last day's row 35 and carries the month's total in column E.
                Assert.Equal("Zbroj: ", sheet.Cells[36, 1].Value);
                Assert.Equal("08:00", sheet.Cells[36, 5].Value);
            });
        }

        [Fact]
        public void Defined_shift_counts_tolerated_late_arrival_and_early_leave_as_work_and_the_rest_as_missing()
        {
            // An 08:00 to 16:00 shift with 10 minutes of tolerance on each side.
            var day = ShiftDay(8, 16);
            day.LateArrivalMinuteTolerance = 10;
            day.EarlyLeaveMinuteTolerance = 10;

            // Five minutes late is within tolerance, so the full 8 hours count, there is no late
            // arrival, and StartOfWork stays at the shift start.
            var lateWithin = Calculate(day, "08:05", "16:00");
            Assert.Equal((H(8), TimeSpan.Zero, H(8)), (lateWithin.DailyWork, lateWithin.DailyLateArrival, lateWithin.StartOfWork));
            // At 08:15 all 15 minutes count as late, not just the 5 past tolerance. Work is
            // therefore 7.75 h, lateness 0.25 h and the start 8.25 h.
            var lateBeyond = Calculate(day, "08:15", "16:00");
            Assert.Equal((H(7.75), H(0.25), H(8.25)), (lateBeyond.DailyWork, lateBeyond.DailyLateArrival, lateBeyond.StartOfWork));
            var earlyWithin = Calculate(day, "08:00", "15:55");
            Assert.Equal((H(8), TimeSpan.Zero, H(16)), (earlyWithin.DailyWork, earlyWithin.DailyEarlyLeave, earlyWithin.EndOfWork));
            // Leaving at 15:40 is 20 minutes early, past tolerance. Work is 7 h 40 min, early
            // leave is 20 min and the end is 15:40.
            var earlyBeyond = Calculate(day, "08:00", "15:40");
            Assert.Equal((H(7 + 40 / 60.0), H(20 / 60.0), H(15 + 40 / 60.0)), (earlyBeyond.DailyWork, earlyBeyond.DailyEarlyLeave, earlyBeyond.EndOfWork));

            // A break listed first does not hide the late arrival of the only working event.
            var afterBreak = new DefinedShiftCalculator().Calculate(day, new List<EmployeeEventDto> { Event("12:00", "12:30", false), Event("08:15", "15:40") });
            // Lateness, start and early leave all come from the 08:15 to 15:40 working event, even
            // though the break event is first in the list.
            Assert.Equal((H(0.25), H(8.25), H(20 / 60.0)), (afterBreak.DailyLateArrival, afterBreak.StartOfWork, afterBreak.DailyEarlyLeave));
        }

        [Fact]
        public void Defined_shift_counts_overtime_before_and_after_the_shift_only_past_their_thresholds()
        {
            var day = ShiftDay(8, 16);
            day.IsOvertimeBeforeShiftBeginningEnabled = true;
            // Overtime before the shift uses the 07:00 threshold, and overtime after it uses
            // 16:30.
            day.OvertimeBeforeShiftBeginningTime = T(7);
            day.IsOvertimeAfterShiftEndingEnabled = true;
            day.OvertimeAfterShiftEndingTime = T(16.5);

            // Arriving at 07:30 is after the 07:00 threshold, so 0.5 h of overtime is added to the
            // 8 h and the start moves to 07:30.
            var before = Calculate(day, "07:30", "16:00");
            Assert.Equal((H(8), H(0.5), H(7.5)), (before.DailyWork, before.DailyOvertimeWork, before.StartOfWork));
            // Arriving at 06:30 is before the threshold, so no overtime counts at all and the
            // start stays at 08:00.
            var tooEarly = Calculate(day, "06:30", "16:00");
            Assert.Equal((H(8), TimeSpan.Zero, H(8)), (tooEarly.DailyWork, tooEarly.DailyOvertimeWork, tooEarly.StartOfWork));
            // Leaving at 17:00 is past 16:30, so the whole hour from 16:00 counts as overtime and
            // the end is 17:00.
            var after = Calculate(day, "08:00", "17:00");
            Assert.Equal((H(8), H(1), H(17)), (after.DailyWork, after.DailyOvertimeWork, after.EndOfWork));
            // Leaving at 16:20 has not reached 16:30, so the 20 minutes are dropped and the end
            // stays at 16:00.
            var notYet = Calculate(day, "08:00", "16:20");
            Assert.Equal((H(8), TimeSpan.Zero, H(16)), (notYet.DailyWork, notYet.DailyOvertimeWork, notYet.EndOfWork));
        }

        [Fact]
        public void Work_after_22_is_night_work_and_night_overtime()
        {
            // On a 15:00 to 23:00 shift, the hour after 22:00 is night work, which leaves 7 h of
            // day work.
            var evening = Calculate(ShiftDay(15, 23), "15:00", "23:00");
            Assert.Equal((H(7), H(1)), (evening.DailyWork, evening.NightWork));

            var day = ShiftDay(14, 22);
            day.IsOvertimeAfterShiftEndingEnabled = true;
            day.OvertimeAfterShiftEndingTime = T(22);
            // With overtime enabled right at the 22:00 shift end, the 1.5 h until 23:30 counts as
            // night overtime, not night work.
            var overtime = Calculate(day, "14:00", "23:30");
            Assert.Equal((H(8), TimeSpan.Zero, H(1.5)), (overtime.DailyWork, overtime.NightWork, overtime.NightOvertimeWork));
        }

        [Fact]
        public void Sliding_and_undefined_shifts_start_at_the_first_event_and_pass_over_open_ones_and_midnight()
        {
            var day = ShiftDay(8, 16);
            // The sliding shift starts at the first event. The open 16:30 event adds nothing, so
            // the end is 16:00 and work is 4 + 3 = 7 h.
            var sliding = new SlidingShiftCalculator().Calculate(day, new List<EmployeeEventDto> { Event("08:00", "12:00"), Event("13:00", "16:00"), Event("16:30", null) });
            Assert.Equal((H(8), H(16), H(7)), (sliding.StartOfWork, sliding.EndOfWork, sliding.DailyWork));

            // The undefined calculator takes a null day, and the open 12:30 event between the two
            // completed ones is passed over the same way.
            var undefined = new UndefinedShiftCalculator().Calculate(null, new List<EmployeeEventDto> { Event("08:00", "12:00"), Event("12:30", null), Event("13:00", "16:00") });
            Assert.Equal((H(8), H(16), H(7)), (undefined.StartOfWork, undefined.EndOfWork, undefined.DailyWork));

            // Event moves the 02:00 ending to the next day. The 2 h before 22:00 are day work, the
            // 4 h after are night work, and actual work is 6 h.
            var overnight = new UndefinedShiftCalculator().Calculate(null, new List<EmployeeEventDto> { Event("20:00", "02:00") });
            Assert.Equal((H(2), H(4), H(6)), (overnight.DailyWork, overnight.NightWork, overnight.ActualWork));
        }

        [Fact]
        public void Working_time_report_files_holiday_and_sunday_work_apart_and_pays_an_idle_holiday()
        {
            var generator = new WorkingTimeReportGenerator();
            var employee = new Employee { Id = 1, NameAndSurname = "Radnik" };
            var holiday = new Holiday { Id = 1, Name = "Blagdan" };
            var wednesday = new DateTime(2026, 11, 4);
            var sunday = new DateTime(2026, 11, 8);
            // Every worked day has 7 h of day work, 1 h of night work and 0.5 h of overtime,
            // totalling 8.5 h.
            ShiftCalculation Worked(DateTime date) => new ShiftCalculation { Date = date, DailyWork = H(7), NightWork = H(1), DailyOvertimeWork = H(0.5) };

            // With no holiday on a weekday, day work stays in DailyWork and nothing is filed as
            // holiday or day-off work.
            var ordinary = generator.Generate(Worked(wednesday), employee, null, wednesday);
            Assert.Equal((H(7), H(1), H(0.5), TimeSpan.Zero, H(8.5)), (Ticks(ordinary.DailyWork), Ticks(ordinary.NightWork), Ticks(ordinary.OvertimeDailyWork), Ticks(ordinary.DailyWorkOnHolidayAndOnADayOf), Ticks(ordinary.Total)));

            // A holiday on the weekday and a plain Sunday are filed alike. Day and night work move
            // to the holiday and day-off fields, overtime stays, and the total is still 8.5 h.
            foreach (var (date, onHoliday) in new[] { (wednesday, holiday), (sunday, null) })
            {
                var report = generator.Generate(Worked(date), employee, onHoliday, date);
                Assert.Equal((TimeSpan.Zero, H(7), H(1), H(0.5), H(8.5)), (Ticks(report.DailyWork), Ticks(report.DailyWorkOnHolidayAndOnADayOf), Ticks(report.NightWorkOnHolidayAndOnADayOf), Ticks(report.OvertimeDailyWork), Ticks(report.Total)));
            }

            // A holiday with no work pays 8 hours and carries the holiday's name.
            var idle = generator.Generate(new ShiftCalculation { Date = wednesday }, employee, holiday, wednesday);
            Assert.Equal(("Blagdan", H(8), H(8)), (idle.HolidayName, Ticks(idle.PaidNonWorkingDaysAndHolidays), Ticks(idle.Total)));
        }

        /// <summary>
        /// Rounds to whole minutes so fractional hours compare exactly. For example, 7 + 40/60 h
        /// becomes 460 minutes.
        /// </summary>
        private static TimeSpan H(double hours) => TimeSpan.FromMinutes(Math.Round(hours * 60));

        /// <summary>
        /// Report fields hold tick counts, and this turns them back into TimeSpans.
        /// </summary>
        private static TimeSpan Ticks(long ticks) => TimeSpan.FromTicks(ticks);

        /// <summary>
        /// Times of day sit on a fixed base date, so only the time part matters; T(16.5) is 16:30.
        /// </summary>
        private static DateTime T(double hours) => new DateTime(2000, 1, 1).Add(H(hours));

        /// <summary>
        /// Registration runs from 05:00 to 23:59, since 23.99 h rounds to 1439 minutes. That covers
        /// every event in these tests.
        /// </summary>
        private static ShiftDay ShiftDay(double beginning, double ending) => new ShiftDay
        {
            ShiftBeginningTime = T(beginning), ShiftEndingTime = T(ending), RegistrationStartTime = T(5), RegistrationEndTime = T(23.99)
        };

        /// <summary>
        /// An event of 4 November 2026; one ending before it begins ends on the next day.
        /// </summary>
        private static EmployeeEventDto Event(string beginning, string ending, bool isWork = true)
        {
            // A null ending gives an open event with IsCompleted false. The null also fails the <
            // comparison, so the ending stays null instead of moving a day.
            var beginningTime = DateTime.Parse("2026-11-04 " + beginning);
            var endingTime = ending == null ? (DateTime?)null : DateTime.Parse("2026-11-04 " + ending);
            return new EmployeeEventDto
            {
                BeginningRecordTime = beginningTime, EndingRecordTime = endingTime < beginningTime ? endingTime.Value.AddDays(1) : endingTime,
                EventIsCalculatedInWorkingTime = isWork, IsCompleted = ending != null
            };
        }

        /// <summary>
        /// Wraps one completed working event on the test day for the defined calculator. Unlike
        /// Event, it never moves the ending to the next day.
        /// </summary>
        private static ShiftCalculation Calculate(ShiftDay day, string beginning, string ending)
        {
            return new DefinedShiftCalculator().Calculate(day, new List<EmployeeEventDto>
            {
                new() { BeginningRecordTime = DateTime.Parse("2026-11-04 " + beginning), EndingRecordTime = DateTime.Parse("2026-11-04 " + ending), EventIsCalculatedInWorkingTime = true, IsCompleted = true }
            });
        }

        /// <summary>
        /// Asks the grid endpoint for the first ten rows, ordered ascending by the given column and
        /// filtered by the escaped employee name and optional dates. The rows sit under
        /// result.data.
        /// </summary>
        private static async Task<JArray> Search(SiteClient client, string employee, string from = "", string to = "", string column = "recordDate")
        {
            var reply = JObject.Parse(await client.GetPage($"/Records/Search?draw=1&start=0&length=10&order[0][column]=0&order[0][dir]=asc&columns[0][data]={column}" +
                $"&custom_employee={Uri.EscapeDataString(employee)}&custom_beginningDate={from}&custom_endingDate={to}"));
            return (JArray)reply["result"]["data"];
        }

        private void Punch(int port, string number, params (int Mode, string Time)[] punches)
        {
            // Each punch is appended to the terminal's Records array, with the employee number as
            // EnrollNumber and the mode as InOutMode.
            TestData.ChangeTerminal(_site, port, terminal =>
            {
                foreach (var punch in punches)
                {
                    ((JArray)terminal["Records"]).Add(JObject.FromObject(new { EnrollNumber = number, VerifyMode = 1, InOutMode = punch.Mode, Time = punch.Time }));
                }
            });
        }

        /// <summary>
        /// An employee on a defined 08:00-16:00 shift who arrived at 07:55 and left at 16:10 on
        /// Wednesday 4 November 2026, with a working event from check-in to check-out.
        /// </summary>
        private async Task WithWorkedDay(int number, string name, Func<int, Task> test)
        {
            // An existing working event from status 1 to 2 is reused if there is one. Otherwise
            // one is created here and deleted in finally, so the calculation can pair check-in
            // with check-out.
            var events = _site.Resolve<IEventAppService>();
            var shifts = _site.Resolve<IShiftAppService>();
            var hasWorkEvent = events.GetEvents(new GetEventsInput()).Any(e => e.BeginningAttendanceStatusId == 1 && e.EndingAttendanceStatusId == 2 && e.IsCalculatedInWorkingTime);
            if (!hasWorkEvent)
            {
                _site.AsAdmin(() => events.Create(new CreateUpdateEventInput { Name = "Rad " + number, BeginningAttendanceStatusId = 1, EndingAttendanceStatusId = 2, IsCalculatedInWorkingTime = true }));
            }

            // The shift day is given all seven day numbers, so whichever weekday the test day
            // falls on is covered.
            _site.AsAdmin(() => shifts.CreateShiftWithDays(new CreateUpdateShiftWithDaysInput
            {
                CreateUpdateShiftInput = new CreateUpdateShiftInput { Name = "Smjena " + number, ShiftTypeValue = ShiftType.Defined.Value },
                CreateUpdateShiftDayInput = new CreateUpdateShiftDayInput
                {
                    ShiftBeginningTime = T(8), ShiftEndingTime = T(16), RegistrationStartTime = T(5), RegistrationEndTime = T(23), ShiftTypeValue = ShiftType.Defined.Value
                },
                ShiftDayNumbers = Enumerable.Range(0, 7).ToList()
            }));
            // The shift id is looked up afterwards by its name, which carries the employee number
            // to stay unique.
            var shiftId = shifts.GetShifts(new GetShiftsInput()).Single(s => s.Name == "Smjena " + number).Id;
            var employeeId = TestData.AddEmployee(_site, number, name);
            try
            {
                _site.AsAdmin(() => _site.Resolve<IRepository<Employee>>().Get(employeeId).ShiftId = shiftId);
                var records = _site.Resolve<IRecordAppService>();
                _site.AsAdmin(() => records.Create(new CreateUpdateRecordInput { EmployeeId = employeeId, AttendanceStatusId = 1, CreationTime = new DateTime(2026, 11, 4, 7, 55, 0) }));
                _site.AsAdmin(() => records.Create(new CreateUpdateRecordInput { EmployeeId = employeeId, AttendanceStatusId = 2, CreationTime = new DateTime(2026, 11, 4, 16, 10, 0) }));

                // The test body gets the employee id. The finally removes the employee, the shift
                // and any event made here, even when the body fails.
                await test(employeeId);
            }
            finally
            {
                TestData.DeleteEmployees(_site, number);
                _site.AsAdmin(() => shifts.Delete(shiftId));
                // Only an event created above is deleted, found by its name.
                if (!hasWorkEvent)
                {
                    _site.AsAdmin(() => events.Delete(events.GetEvents(new GetEventsInput()).Single(e => e.Name == "Rad " + number).Id));
                }
            }
        }
    }
}
