/*
 * Drives the shift, shift group, event and simple list pages through a signed-in client, posting
 * forms and reading back decoded HTML. It also calls the services directly to check validation and
 * shift picking. Each test instance gets a random six-character suffix that goes into every name
 * it creates, so its rows stand apart from other tests on the shared site fixture. RowId finds a
 * row's id on an index page by name, and Posted asserts that a form post redirected. AddShift and
 * DeleteShifts create and remove defined shifts through the service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.Domain.Repositories;
using Abp.Runtime.Validation;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// Shifts, shift groups, events, holidays, companies, departments and attendance statuses
    /// through their pages, and the rules under them.
    /// </summary>
    [Collection("Site")]
    public class ShiftPageTests
    {
        private readonly SiteFixture _site;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own suffix.
        /// </summary>
        private readonly string _suffix = Guid.NewGuid().ToString("N").Substring(0, 6);

        public ShiftPageTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public async Task Defined_and_sliding_shifts_are_created_edited_and_deleted()
        {
            var client = await _site.SignedInClient();
            var defined = "Jutarnja " + _suffix;
            var sliding = "Klizna " + _suffix;

            // Creates a defined shift ticked on the first day box, starting at 07:00, then a
            // sliding one through /Shifts/New/2.
            await Posted(client, "/Shifts/New", "/Shifts/New", ShiftFields(defined, 1, "07:00", "ShiftDayCheckboxItems[0].IsChecked"));
            // The sliding form shows a picture and has no shift time fields.
            var slidingForm = await Page(client, "/Shifts/New/2");
            Assert.Contains("/images/sliding_shift.png", slidingForm);
            Assert.DoesNotContain("ShiftDay.ShiftBeginningTime", slidingForm);
            await Posted(client, "/Shifts/New/2", "/Shifts/New/2", ShiftFields(sliding, 2, null, "ShiftDayCheckboxItems[6].IsChecked"));

            var index = await Page(client, "/Shifts");
            Assert.Contains($"{defined}</td><td>Definirana smjena", index);
            Assert.Contains($"{sliding}</td><td>Klizna smjena", index);
            var definedId = RowId(index, "Shifts", defined);
            var slidingId = RowId(index, "Shifts", sliding);

            var edit = await Page(client, $"/Shifts/Edit/{definedId}");
            Assert.Contains("value=\"07:00\"", edit);
            Assert.Contains("name=\"ShiftDay.ShiftTypeValue\" value=\"1\"", edit);
            // The first day box must be rendered checked.
            Assert.Matches("checked=\"checked\"[^>]*ShiftDayCheckboxItems_0__IsChecked", edit);

            // The shift is renamed, moved to 09:00 and ticked only on box 2, which ShiftFields
            // numbers day 3. The service must then hold exactly that one day.
            var fields = ShiftFields(defined + "b", 1, "09:00", "ShiftDayCheckboxItems[2].IsChecked");
            await Posted(client, $"/Shifts/Edit/{definedId}", $"/Shifts/Edit/{definedId}", fields);
            var days = _site.Resolve<IShiftAppService>().GetShiftDays(definedId);
            Assert.Equal(3, days.Single().DayNumber);
            Assert.Equal(new TimeSpan(9, 0, 0), days.Single().ShiftBeginningTime.Value.TimeOfDay);

            // Without a beginning time, the defined shift is refused with the required-field
            // message, and the page is returned instead of a redirect.
            fields.Remove("ShiftDay.ShiftBeginningTime");
            var refused = await client.PostForm($"/Shifts/Edit/{definedId}", $"/Shifts/Edit/{definedId}", fields);
            Assert.Contains("Ovo polje je obavezno.", WebUtility.HtmlDecode(await refused.Content.ReadAsStringAsync()));

            // Deleting posts an empty form from the index page.
            await Posted(client, "/Shifts", $"/Shifts/Delete/{definedId}", new Dictionary<string, string>());
            await Posted(client, "/Shifts", $"/Shifts/Delete/{slidingId}", new Dictionary<string, string>());
            index = await Page(client, "/Shifts");
            Assert.DoesNotContain(defined, index);
            Assert.DoesNotContain(sliding, index);
        }

        [Fact]
        public async Task Shift_group_is_created_edited_and_deleted()
        {
            var client = await _site.SignedInClient();
            // Two shifts, at 06:00 and 14:00, to put in the group; finally removes them.
            var first = AddShift("Prva " + _suffix, "06:00");
            var second = AddShift("Druga " + _suffix, "14:00");
            var group = "Grupa " + _suffix;
            try
            {
                var form = await Page(client, "/ShiftGroups/New");
                // GroupFields reads each box's index and shift id from this form's HTML.
                await Posted(client, "/ShiftGroups/New", "/ShiftGroups/New", GroupFields(form, group, first, second));
                var index = await Page(client, "/ShiftGroups");
                Assert.Contains($"{group}</td><td>Prva {_suffix}, Druga {_suffix}</td>", index);

                var groupId = RowId(index, "ShiftGroups", group);
                form = await Page(client, $"/ShiftGroups/Edit/{groupId}");
                Assert.Contains($"action=\"/ShiftGroups/Edit/{groupId}\"", form);
                // The edit keeps only the second shift, and the list then shows only its name.
                await Posted(client, $"/ShiftGroups/Edit/{groupId}", $"/ShiftGroups/Edit/{groupId}", GroupFields(form, group + "b", second));
                Assert.Contains($"{group}b</td><td>Druga {_suffix}</td>", await Page(client, "/ShiftGroups"));

                await Posted(client, "/ShiftGroups", $"/ShiftGroups/Delete/{groupId}", new Dictionary<string, string>());
                Assert.DoesNotContain(group, await Page(client, "/ShiftGroups"));
            }
            finally
            {
                DeleteShifts(first, second);
            }
        }

        [Fact]
        public async Task Event_is_created_edited_and_deleted_and_a_taken_name_is_refused()
        {
            var client = await _site.SignedInClient();
            var name = "Rad " + _suffix;
            var fields = new Dictionary<string, string>
            {
                ["Event.Name"] = name, ["Event.BeginningAttendanceStatusId"] = "1", ["Event.EndingAttendanceStatusId"] = "2",
                ["Event.IsCalculatedInWorkingTime"] = "true"
            };
            await Posted(client, "/Events/New", "/Events/New", fields);
            var index = await Page(client, "/Events");
            Assert.Contains($"{name}</td><td>Dolazak</td><td>Odlazak</td>", index);
            var id = RowId(index, "Events", name);

            // Posting the same fields again is refused because the name is taken.
            var refused = await client.PostForm("/Events/New", "/Events/New", fields);
            Assert.Contains("Događaj s tim nazivom već postoji.", WebUtility.HtmlDecode(await refused.Content.ReadAsStringAsync()));

            // The edit form preselects ending status 2.
            Assert.Contains("<option selected=\"selected\" value=\"2\">", await Page(client, $"/Events/Edit/{id}"));
            // Status ids 3 and 4 and IsMain are changed, and the list then shows the names of
            // statuses 3 and 4.
            fields["Event.BeginningAttendanceStatusId"] = "3";
            fields["Event.EndingAttendanceStatusId"] = "4";
            fields["Event.IsMain"] = "true";
            await Posted(client, $"/Events/Edit/{id}", $"/Events/Edit/{id}", fields);
            Assert.Contains($"{name}</td><td>Početak pauze</td><td>Kraj pauze</td>", await Page(client, "/Events"));

            await Posted(client, "/Events", $"/Events/Delete/{id}", new Dictionary<string, string>());
            index = await Page(client, "/Events");
            Assert.Contains("Događaj je uspješno obrisan.", index);
            Assert.DoesNotContain(name, index);
        }

        [Theory]
        [InlineData("Holidays", "Holiday", "Date", "2026-12-24", "24. 12. 2026.")]
        [InlineData("Companies", "Company", "City", "Split", "Split")]
        [InlineData("Departments", "Department", null, null, null)]
        [InlineData("AttendanceStatuses", "AttendanceStatus", null, null, null)]
        public async Task List_page_creates_edits_and_deletes(string area, string prefix, string field, string value, string shown)
        {
            var client = await _site.SignedInClient();
            var name = "Stavka " + _suffix;
            var fields = new Dictionary<string, string> { [prefix + ".Name"] = name };
            if (field != null)
            {
                fields[prefix + "." + field] = value;
            }

            await Posted(client, $"/{area}/New", $"/{area}/New", fields);
            var index = await Page(client, $"/{area}");
            // When an extra column is shown, the name cell must be followed by another cell;
            // otherwise only the name cell is checked.
            Assert.Contains($"{name}</td>{(shown == null ? "" : "<td>")}", index);
            // The holiday date posted as year-month-day is listed as day. month. year.
            Assert.Contains(shown ?? name, index);
            var id = RowId(index, area, name);

            Assert.Contains($"value=\"{name}\"", await Page(client, $"/{area}/Edit/{id}"));
            fields[prefix + ".Name"] = name + "b";
            await Posted(client, $"/{area}/Edit/{id}", $"/{area}/Edit/{id}", fields);
            Assert.Contains(name + "b</td>", await Page(client, $"/{area}"));

            await Posted(client, $"/{area}", $"/{area}/Delete/{id}", new Dictionary<string, string>());
            index = await Page(client, $"/{area}");
            Assert.Contains("uspješno obrisan", index);
            Assert.DoesNotContain(name, index);
        }

        [Fact]
        public async Task Attendance_statuses_keep_read_only_rows_and_numbers_and_show_the_service_refusal()
        {
            var client = await _site.SignedInClient();
            var statuses = _site.Resolve<IAttendanceStatusAppService>();
            var all = statuses.GetAttendanceStatuses(new GetAttendanceStatusesInput());
            var index = await Page(client, "/AttendanceStatuses");
            // Every status that is not read-only has an edit link, and every read-only one has
            // none.
            Assert.All(all, s => Assert.Equal(!s.IsReadOnly, index.Contains($"/AttendanceStatuses/Edit/{s.Id}\"")));

            // The status numbered 6 is given a name another status already has, and the page shows
            // the service's refusal.
            var otOut = all.Single(s => s.Number == 6).Id;
            var refused = await client.PostForm($"/AttendanceStatuses/Edit/{otOut}", $"/AttendanceStatuses/Edit/{otOut}",
                new Dictionary<string, string> { ["AttendanceStatus.Name"] = "Check-In" });
            Assert.Contains("Status prisutnosti s tim nazivom već postoji.", WebUtility.HtmlDecode(await refused.Content.ReadAsStringAsync()));

            // Renaming it back succeeds, and its Number stays 6.
            await Posted(client, $"/AttendanceStatuses/Edit/{otOut}", $"/AttendanceStatuses/Edit/{otOut}",
                new Dictionary<string, string> { ["AttendanceStatus.Name"] = "OT-Out" });
            Assert.Equal(6, statuses.GetAttendanceStatus(otOut).Number);
        }

        [Fact]
        public void Shift_and_event_inputs_are_checked_by_the_services()
        {
            var shifts = _site.Resolve<IShiftAppService>();
            var input = new CreateUpdateShiftWithDaysInput
            {
                CreateUpdateShiftInput = new CreateUpdateShiftInput { ShiftTypeValue = ShiftType.Defined.Value },
                CreateUpdateShiftDayInput = new CreateUpdateShiftDayInput { ShiftTypeValue = ShiftType.Defined.Value },
                ShiftDayNumbers = new List<int> { 1 }
            };
            // With no name, registration times or shift times, the errors name exactly these five
            // members, sorted by Refused.
            Assert.Equal(new[] { "Name", "RegistrationEndTime", "RegistrationStartTime", "ShiftBeginningTime", "ShiftEndingTime" },
                Refused(() => shifts.CreateShiftWithDays(input)));

            // A 31-character name is still refused. Adding registration times and switching the
            // day to sliding leaves the name as the only error.
            input.CreateUpdateShiftInput.Name = new string('S', 31);
            input.CreateUpdateShiftDayInput.RegistrationStartTime = DateTime.Today;
            input.CreateUpdateShiftDayInput.RegistrationEndTime = DateTime.Today.AddHours(20);
            input.CreateUpdateShiftDayInput.ShiftTypeValue = ShiftType.Sliding.Value;
            Assert.Equal(new[] { "Name" }, Refused(() => shifts.CreateShiftWithDays(input)));

            // A sliding day needs no shift times.
            input.CreateUpdateShiftInput.Name = "Bez vremena " + _suffix;
            // With a valid name, the sliding shift is created without shift times and then removed
            // at once.
            _site.AsAdmin(() => shifts.CreateShiftWithDays(input));
            DeleteShifts(shifts.GetShifts(new GetShiftsInput()).Single(s => s.Name == input.CreateUpdateShiftInput.Name).Id);

            var events = _site.Resolve<IEventAppService>();
            var evnt = new CreateUpdateEventInput { BeginningAttendanceStatusId = 1, EndingAttendanceStatusId = 2 };
            // Events are refused both for a missing name and for a 31-character one.
            Assert.Equal(new[] { "Name" }, Refused(() => events.Create(evnt)));
            evnt.Name = new string('E', 31);
            Assert.Equal(new[] { "Name" }, Refused(() => events.Create(evnt)));
        }

        [Fact]
        public void Calculator_is_chosen_by_shift_type()
        {
            Assert.IsType<DefinedShiftCalculator>(ShiftCalculatorFactory.Create(ShiftType.Defined));
            Assert.IsType<SlidingShiftCalculator>(ShiftCalculatorFactory.Create(ShiftType.Sliding));
            // A null shift type gives the undefined calculator.
            Assert.IsType<UndefinedShiftCalculator>(ShiftCalculatorFactory.Create(null));
        }

        [Fact]
        public void Shift_is_picked_by_the_first_punch_among_all_shifts_or_the_group_shifts()
        {
            var shifts = _site.Resolve<IShiftAppService>();
            var early = AddShift("Rana " + _suffix, "05:17");
            var late = AddShift("Kasna " + _suffix, "13:43");
            var middle = AddShift("Srednja " + _suffix, "09:29");
            // The group holds only the 05:17 and 09:29 shifts, not the 13:43 one.
            _site.AsAdmin(() => shifts.CreateShiftGroup(new CreateUpdateShiftGroupInput { Name = "G " + _suffix, ShiftIds = new List<int> { early, middle } }));
            var groupId = shifts.GetShiftGroupList(new GetShiftGroupListInput()).Single(g => g.Name == "G " + _suffix).Id;
            try
            {
                var automatic = TestData.AddEmployee(_site, 801, "Auto Smjena");
                var grouped = TestData.AddEmployee(_site, 802, "Grupa Smjena");
                _site.AsAdmin(() =>
                {
                    var employees = _site.Resolve<IRepository<Employee>>();
                    employees.Get(automatic).AutomaticShiftAssignment = true;
                    employees.Get(grouped).ShiftGroupId = groupId;
                });

                // Both punch in at 13:41: the nearest start of all is 13:43, within the group 09:29.
                var day = new DateTime(2026, 3, 2);
                // Each employee gets one completed working event from 13:41 to 21:00, which is 439
                // minutes.
                var calculations = _site.AsAdmin(() => shifts.GetShiftCalculations(new GetShiftCalculationsInput
                {
                    EmployeeIds = new List<int> { automatic, grouped }, BeginningDate = day, EndingDate = day,
                    EmployeeEvents = new[] { automatic, grouped }.Select(id => new EmployeeEventDto
                    {
                        EmployeeId = id, Date = day, IsCompleted = true, EventIsCalculatedInWorkingTime = true,
                        BeginningRecordTime = day.AddHours(13).AddMinutes(41), EndingRecordTime = day.AddHours(21), TotalTime = TimeSpan.FromMinutes(439)
                    }).ToList()
                }));

                // Each calculation's ShiftId shows which shift was picked for that employee.
                Assert.Equal(late, calculations.Single(c => c.EmployeeId == automatic).ShiftId);
                Assert.Equal(middle, calculations.Single(c => c.EmployeeId == grouped).ShiftId);
            }
            finally
            {
                TestData.DeleteEmployees(_site, 801, 802);
                _site.AsAdmin(() => shifts.DeleteShiftGroup(new EntityDto(groupId)));
                DeleteShifts(early, late, middle);
            }
        }

        /// <summary>
        /// Builds fields for a shift with one ticked day. Box i carries day number (i + 1) % 7, so
        /// box 0 is 1, box 2 is 3 and box 6 is 0.
        /// </summary>
        private static Dictionary<string, string> ShiftFields(string name, int type, string beginning, string day)
        {
            var fields = new Dictionary<string, string>
            {
                ["Shift.Name"] = name, ["Shift.ShiftTypeValue"] = type.ToString(), ["Shift.WeeklyFundHours"] = "40",
                ["ShiftDay.ShiftTypeValue"] = type.ToString(), ["ShiftDay.RegistrationStartTime"] = "05:00",
                ["ShiftDay.RegistrationEndTime"] = "20:00", [day] = "true"
            };
            for (var i = 0; i < 7; i++)
            {
                fields[$"ShiftDayCheckboxItems[{i}].DayNumber"] = ((i + 1) % 7).ToString();
            }

            // A null beginning leaves out both shift times, as for a sliding shift. Otherwise the
            // shift ends at 15:00.
            if (beginning != null)
            {
                fields["ShiftDay.ShiftBeginningTime"] = beginning;
                fields["ShiftDay.ShiftEndingTime"] = "15:00";
            }

            return fields;
        }

        /// <summary>
        /// Ticks the boxes of the given shifts on a shift group form, as the form lists them.
        /// </summary>
        private static Dictionary<string, string> GroupFields(string form, string name, params int[] shiftIds)
        {
            var fields = new Dictionary<string, string> { ["ShiftGroup.Name"] = name };
            // Every box on the form gets its ShiftId back, and IsChecked is the bool text True
            // only for the wanted ids.
            foreach (Match box in Regex.Matches(form, "name=\"(ShiftGroupCheckboxItems\\[\\d+\\])\\.ShiftId\" value=\"(\\d+)\""))
            {
                fields[box.Groups[1].Value + ".ShiftId"] = box.Groups[2].Value;
                fields[box.Groups[1].Value + ".IsChecked"] = shiftIds.Contains(int.Parse(box.Groups[2].Value)).ToString();
            }

            return fields;
        }

        private int AddShift(string name, string beginning)
        {
            var shifts = _site.Resolve<IShiftAppService>();
            // Times are set on today's date. Registration spans 00:00 to 23:59, and the shift
            // lasts 8 hours on day number 1 only.
            var start = DateTime.Today.Add(TimeSpan.Parse(beginning));
            _site.AsAdmin(() => shifts.CreateShiftWithDays(new CreateUpdateShiftWithDaysInput
            {
                CreateUpdateShiftInput = new CreateUpdateShiftInput { Name = name, ShiftTypeValue = ShiftType.Defined.Value },
                CreateUpdateShiftDayInput = new CreateUpdateShiftDayInput
                {
                    ShiftTypeValue = ShiftType.Defined.Value, ShiftBeginningTime = start, ShiftEndingTime = start.AddHours(8),
                    RegistrationStartTime = DateTime.Today, RegistrationEndTime = DateTime.Today.AddMinutes(1439)
                },
                ShiftDayNumbers = new List<int> { 1 }
            }));

            // The new shift's id is found afterwards by its name.
            return shifts.GetShifts(new GetShiftsInput()).Single(s => s.Name == name).Id;
        }

        private void DeleteShifts(params int[] ids)
        {
            var shifts = _site.Resolve<IShiftAppService>();
            foreach (var id in ids)
            {
                _site.AsAdmin(() => shifts.Delete(id));
            }
        }

        private string[] Refused(Action call)
        {
            // Runs the call as admin and returns the member names of every validation error,
            // sorted so the comparison ignores order.
            var refused = Assert.Throws<AbpValidationException>(() => _site.AsAdmin(call));
            return refused.ValidationErrors.SelectMany(e => e.MemberNames).OrderBy(n => n).ToArray();
        }

        private static async Task Posted(SiteClient client, string formPage, string action, Dictionary<string, string> fields)
        {
            var response = await client.PostForm(formPage, action, fields);
            // The response body goes into the failure message, so a refused post shows its reason.
            Assert.True(response.StatusCode == HttpStatusCode.Redirect, $"POST {action}: {await response.Content.ReadAsStringAsync()}");
        }

        private static async Task<string> Page(SiteClient client, string url)
        {
            // Decoding entities lets asserts use plain text with accented letters.
            return WebUtility.HtmlDecode(await client.GetPage(url));
        }

        private static int RowId(string index, string area, string name)
        {
            // Singleline lets .*? cross line breaks, and the lazy match stops at the first edit
            // link after the name's cell.
            var row = Regex.Match(index, Regex.Escape(name) + "</td>.*?/" + area + "/Edit/(\\d+)", RegexOptions.Singleline);
            Assert.True(row.Success, name + " is not listed.");
            return int.Parse(row.Groups[1].Value);
        }
    }
}
