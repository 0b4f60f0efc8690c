/*
 * Drives the employees and devices pages through HTTP as a signed-in browser, and checks the
 * stored results through the application services inside `AsAdmin`. Terminals live on the test
 * address and are reached by port. `TestData.ChangeTerminal` gives each test the terminal's users,
 * fingerprints and faces as JSON, so it can assert on what was uploaded or seed what will be
 * downloaded. Every employee number and device id a test creates goes into `_numbers` or
 * `_devices`. xUnit builds a new instance per test and calls `Dispose` after each one, which
 * removes them. Form helpers build the posted fields, and `Read` and `Search` turn responses into
 * decoded HTML or the matching employee's JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Abp.Domain.Repositories;
using IXDELOR.ERV.ApplicationSettings;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Enums;
using IXDELOR.ERV.Faces;
using IXDELOR.ERV.Fingerprints;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// The employees and devices pages, used as a browser uses them.
    /// </summary>
    [Collection("Site")]
    public class EmployeeDevicePageTests : IDisposable
    {
        /// <summary>
        /// The same message is expected in the JSON error of a command and in the HTML of the info
        /// panel.
        /// </summary>
        private const string ConnectionError = "Povezivanje s uređajem nije uspjelo.";

        private readonly SiteFixture _site;
        /// <summary>
        /// Ids of devices to delete in `Dispose`. A test that deletes a device itself removes its
        /// id from here.
        /// </summary>
        private readonly List<int> _devices = new();
        /// <summary>
        /// Employee numbers to delete in `Dispose`. They are tracked by number because some
        /// employees are recreated under a new id.
        /// </summary>
        private readonly List<int> _numbers = new();

        public EmployeeDevicePageTests(SiteFixture site)
        {
            _site = site;
        }

        private IEmployeeAppService Employees => _site.Resolve<IEmployeeAppService>();

        private IDeviceAppService Devices => _site.Resolve<IDeviceAppService>();

        /// <summary>
        /// Removes the terminals and employees the test made.
        /// </summary>
        public void Dispose()
        {
            // Employees are removed before the devices.
            TestData.DeleteEmployees(_site, _numbers.ToArray());
            _devices.ForEach(id => _site.AsAdmin(() => Devices.Delete(id)));
        }

        [Fact]
        public async Task Employee_created_through_the_form_is_found_by_search()
        {
            _numbers.Add(601);
            var client = await _site.SignedInClient();
            Assert.Contains("/Employees/Search", await client.GetPage("/Employees"));
            var response = await client.PostForm("/Employees/New", "/Employees/New", EmployeeForm(601, "Ana Anic", ("EmployeeBook.Oib", "12345678901")));
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            var found = await Search(client, 601);
            Assert.Equal("Ana Anic", (string)found["nameAndSurname"]);
            // The book's OIB is stored with the employee the search found.
            Assert.Equal("12345678901", _site.AsAdmin(() => Employees.GetEmployeeBook((int)found["id"])).Oib);
        }

        [Fact]
        public async Task Employee_and_book_are_edited_through_the_form()
        {
            var id = AddEmployee(602, "Ivo Ivic");
            var client = await _site.SignedInClient();
            Assert.Contains("value=\"12345678902\"", await client.GetPage($"/Employees/Edit/{id}"));

            var response = await client.PostForm($"/Employees/Edit/{id}", $"/Employees/Edit/{id}", EmployeeForm(602, "Ivo Horvat",
                ("IsUpdate", "True"), ("EmployeeBook.Sex", "1"), ("EmployeeBook.BirthDate", "1990-05-06"), ("EmployeeBook.IsSingleParent", "true")));
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            Assert.Equal("Ivo Horvat", _site.AsAdmin(() => Employees.GetEmployee(id)).NameAndSurname);
            var book = _site.AsAdmin(() => Employees.GetEmployeeBook(id));
            Assert.Equal((Sex.Male, true), (book.Sex.Value, book.IsSingleParent.Value));
            Assert.Contains("value=\"1990-05-06\"", await client.GetPage($"/Employees/Edit/{id}"));
        }

        [Fact]
        public async Task Two_ticked_employees_are_group_edited()
        {
            var first = AddEmployee(603, "Prvi Radnik");
            var second = AddEmployee(604, "Drugi Radnik");
            var client = await _site.SignedInClient();
            // Both ids go under the repeated key `ids`. The returned group form lists the second
            // one at index 1.
            var form = await Read(await client.Http.PostAsync("/employees/selected/edit", Fields(("ids", first), ("ids", second))));
            Assert.Contains($"name=\"Employees[1].Id\" value=\"{second}\"", form);

            var response = await client.PostForm("/Employees", "/Employees/GroupEdit", new Dictionary<string, string>
            {
                ["Employees[0].Id"] = first.ToString(), ["Employees[1].Id"] = second.ToString(),
                ["UpdateEmployees.IsDeviceAdministrator"] = "true", ["UpdateEmployees.IsEmployed"] = "false"
            });
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            foreach (var id in new[] { first, second })
            {
                var employee = _site.AsAdmin(() => Employees.GetEmployee(id));
                Assert.True(employee.IsDeviceAdministrator);
                Assert.False(employee.IsEmployed);
            }
        }

        [Fact]
        public async Task Employees_uploaded_to_a_terminal_and_deleted_from_the_database_are_downloaded_back()
        {
            const int port = 4601;
            var deviceId = AddDevice(port);
            var first = AddEmployee(605, "Marko Maric");
            var second = AddEmployee(606, "Iva Horvat");
            // Only the first employee gets a card number. The terminal then shows 4711 for it and
            // an empty string for the second.
            _site.AsAdmin(() => _site.Resolve<IRepository<Employee>>().Get(first).DeviceCardNumber = "4711");
            var client = await _site.SignedInClient();
            var upload = await Read(await client.Http.PostAsync("/employees/selected/upload", Fields(("selectedEmployees[0].Id", first), ("selectedEmployees[1].Id", second))));
            Assert.Contains("Iva Horvat", upload);
            var selected = new Dictionary<string, string> { ["Employees[0].Id"] = first.ToString(), ["Employees[1].Id"] = second.ToString() };

            var response = await client.PostForm($"/Employees/Upload/{first}", "/Employees/Upload", new Dictionary<string, string>(selected)
            {
                ["DeviceId"] = deviceId.ToString(), ["UploadOptions"] = "7"
            });
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            TestData.ChangeTerminal(_site, port, terminal =>
            {
                // The terminal's users come in the order the employees were selected.
                Assert.Equal(new[] { "605", "606" }, terminal["Users"].Select(u => (string)u["EnrollNumber"]));
                Assert.Equal(new[] { "4711", "" }, terminal["Users"].Select(u => (string)u["CardNumber"]));
                ((JArray)terminal["Fingerprints"]).Add(JObject.FromObject(new { EnrollNumber = "605", FingerIndex = 6, Flag = 1, Template = "FINGER-605" }));
                ((JArray)terminal["Faces"]).Add(JObject.FromObject(new { EnrollNumber = "605", FaceIndex = 50, Template = "FACE-605" }));
            });

            Assert.Contains("EmployeeDeleteOptions", await Read(await client.Http.PostAsync("/employees/selected/delete", Fields(("selectedEmployees[0].Id", first)))));
            // With option 2 the employees leave the database, so search no longer finds 605. Their
            // records stay on the terminal for the download.
            response = await client.PostForm("/Employees", "/Employees/Delete", new Dictionary<string, string>(selected) { ["EmployeeDeleteOptions"] = "2" });
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            Assert.Null(await Search(client, 605));

            response = await client.PostForm("/Employees/Download", "/Employees/Download", new Dictionary<string, string>
            {
                ["DeviceId"] = deviceId.ToString(), ["DownloadOptions"] = "7"
            });
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);
            // The download recreates the employees, so the new id is taken from the search rather
            // than from `first`.
            var back = await Search(client, 605);
            Assert.Equal("Marko Maric", (string)back["nameAndSurname"]);
            Assert.Equal("4711", _site.AsAdmin(() => _site.Resolve<IRepository<Employee>>().Get((int)back["id"]).DeviceCardNumber));
            Assert.NotNull(await Search(client, 606));
            // The seeded templates are linked to the recreated employee's id.
            Assert.Equal("FINGER-605", _site.AsAdmin(() => _site.Resolve<IRepository<Fingerprint>>().Single(f => f.EmployeeId == (int)back["id"]).Template));
            Assert.Equal("FACE-605", _site.AsAdmin(() => _site.Resolve<IRepository<Face>>().Single(f => f.EmployeeId == (int)back["id"]).Template));
        }

        [Fact]
        public async Task Employee_is_deleted_from_the_database_and_the_terminal()
        {
            const int port = 4602;
            var deviceId = AddDevice(port);
            var id = AddEmployee(607, "Pero Peric");
            // The employee is put on the terminal first, so the later delete can be seen to clear
            // it there.
            _site.AsAdmin(() => Employees.UploadEmployees(new UploadEmployeesInput
            {
                DeviceId = deviceId, EmployeeUploadOptions = (int)EmployeeUploadOption.Employee, EmployeeIds = new() { id }
            }));
            var client = await _site.SignedInClient();
            Assert.Contains("Pero Peric", await client.GetPage($"/Employees/Delete/{id}"));

            var response = await client.PostForm($"/Employees/Delete/{id}", "/Employees/Delete", new Dictionary<string, string>
            {
                ["DeviceId"] = deviceId.ToString(), ["EmployeeDeleteOptions"] = "3", ["Employees[0].Id"] = id.ToString()
            });
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            Assert.Null(await Search(client, 607));
            // Option 3 removes the employee from the database and from the terminal, whose user
            // list is left empty.
            TestData.ChangeTerminal(_site, port, terminal => Assert.Empty(terminal["Users"]));
        }

        [Fact]
        public async Task New_device_offers_the_model_statuses_and_a_stored_device_is_edited_and_deleted()
        {
            const int port = 4603;
            var client = await _site.SignedInClient();
            // The new-device form offers one attendance-status row per terminal mode, six in all.
            Assert.Equal(6, Regex.Matches(await client.GetPage("/Devices/New"), "DeviceModelAttendanceStatusId\" value").Count);

            // The licence's limit refuses the device: the form comes back with its message and what was typed.
            var refused = await Read(await client.PostForm("/Devices/New", "/Devices/New", DeviceForm("Ulaz", port, 1)));
            Assert.Contains($"Dosegnut je najveći dopušteni broj uređaja ({Limit("MaxDeviceCount")}).", refused);
            Assert.Contains("value=\"Ulaz\"", refused);

            // `AddDevice` stores the device without going through the form, so it exists even
            // though the form refused it.
            var deviceId = AddDevice(port);
            Assert.Contains($"/Devices/Edit/{deviceId}", await client.GetPage("/Devices"));
            // The edit posts status 2 for the first mode row and the defaults for the rest.
            var response = await client.PostForm($"/Devices/Edit/{deviceId}", $"/Devices/Edit/{deviceId}", DeviceForm("Glavni ulaz", port, 2, ("IsUpdate", "True")));
            Assert.Equal(HttpStatusCode.Redirect, response.StatusCode);

            Assert.Equal("Glavni ulaz", _site.AsAdmin(() => Devices.GetDevice(deviceId)).Name);
            // The mode numbered 0 is expected to be the first row of `DeviceForm`, which is the
            // one given status 2.
            var checkIn = Devices.GetDeviceModelAttendanceStatuses(DeviceModel.ZKTeco).Single(s => s.Number == 0).Id;
            Assert.Equal(2, _site.AsAdmin(() => Devices.GetDeviceAttendanceStatuses(deviceId)).Single(s => s.DeviceModelAttendanceStatusId == checkIn).AttendanceStatusId);

            Assert.Equal(HttpStatusCode.Redirect, (await client.PostForm("/Devices", $"/Devices/Delete/{deviceId}", new Dictionary<string, string>())).StatusCode);
            Assert.DoesNotContain(_site.AsAdmin(() => Devices.GetDevices(new GetDevicesInput())), d => d.Id == deviceId);
            // The device is already deleted, so it is dropped from the cleanup list.
            _devices.Remove(deviceId);
        }

        [Fact]
        public async Task Command_is_executed_from_the_manage_page()
        {
            var deviceId = AddDevice(4604);
            var client = await _site.SignedInClient();
            // The manage page renders a command button calling `execute(4)`.
            Assert.Contains("class=\"btn btn-danger\" onclick=\"execute(4)\"", await client.GetPage($"/Devices/Manage/{deviceId}"));

            // Command 2 is posted as JSON and answered with the envelope's `success` flag.
            var response = await client.PostJson($"/Devices/Manage/{deviceId}", "/Devices/ExecuteCommand", $"{{\"deviceId\":{deviceId},\"commandId\":2}}");

            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.True((bool)JObject.Parse(await Read(response))["success"]);
        }

        [Fact]
        public async Task Device_information_is_synchronized_and_shown()
        {
            const int port = 4605;
            var deviceId = AddDevice(port);
            // One user is seeded on the terminal. Synchronizing must then report one user.
            TestData.ChangeTerminal(_site, port, terminal => ((JArray)terminal["Users"]).Add(JObject.FromObject(new { EnrollNumber = "1", Name = "Netko", Privilege = 0, Enabled = true })));
            var client = await _site.SignedInClient();

            var info = await Read(await client.PostJson($"/Devices/Info/{deviceId}", $"/Devices/SynchronizeInfo/{deviceId}", "{}"));

            // Synchronizing answers with an HTML table fragment, not JSON.
            Assert.StartsWith("<table>", info.Trim());
            Assert.Contains($"STANDIN-127.0.0.1-{port}", info);
            Assert.Contains("<td>1 / 3000</td>", info);
            // The stored info page shows the same count, so the synchronized values were saved.
            Assert.Contains("<td>1 / 3000</td>", await client.GetPage($"/Devices/Info/{deviceId}"));
        }

        [Fact]
        public async Task Terminal_at_a_refused_address_gives_the_connection_error_on_manage_and_info()
        {
            // 300 is not a valid IPv4 octet, so no connection to this address can succeed.
            var deviceId = AddDevice(4606, "300.1.1.1");
            var client = await _site.SignedInClient();

            var command = await client.PostJson($"/Devices/Manage/{deviceId}", "/Devices/ExecuteCommand", $"{{\"deviceId\":{deviceId},\"commandId\":1}}");
            // A failed command comes back as a JSON error whose details carry the connection
            // message.
            Assert.Equal(ConnectionError, (string)JObject.Parse(await Read(command))["error"]["details"]);

            var info = await Read(await client.PostJson($"/Devices/Info/{deviceId}", $"/Devices/SynchronizeInfo/{deviceId}", "{}"));
            // The info panel shows the same failure as an HTML error paragraph.
            Assert.Contains($"<p class=\"error-details\">{ConnectionError}</p>", info);
        }

        [Fact]
        public async Task Employee_form_refused_by_the_service_keeps_what_was_typed()
        {
            AddEmployee(608, "Zauzeti Broj");
            var client = await _site.SignedInClient();
            // Number 608 is taken. The refusal must keep both the employee's name and a book
            // field.
            var taken = await Read(await client.PostForm("/Employees/New", "/Employees/New", EmployeeForm(608, "Novi Radnik", ("EmployeeBook.Nationality", "hrvatsko"))));
            Assert.Contains("Zaposlenik s tim brojem već postoji.", taken);
            Assert.Contains("value=\"Novi Radnik\"", taken);
            Assert.Contains("value=\"hrvatsko\"", taken);

            // Up to the licence's limit of employees; one more is refused on the form.
            var max = Limit("MaxEmployeeCount");
            // Starts numbering at 650 plus the current count and stops at 650 plus the limit, so
            // exactly enough employees are added to reach it. For example, with 12 stored and a
            // limit of 20, numbers 662 to 669 are added.
            for (var number = 650 + _site.AsAdmin(() => Employees.GetEmployees(new GetEmployeesInput()).Count); number < 650 + max; number++)
            {
                AddEmployee(number, "Radnik " + number);
            }
            var limit = await Read(await client.PostForm("/Employees/New", "/Employees/New", EmployeeForm(609, "Radnik Previše")));
            Assert.Contains($"Dosegnut je najveći dopušteni broj zaposlenika ({max}).", limit);
            Assert.Contains("value=\"Radnik Previše\"", limit);
        }

        /// <summary>
        /// The fields the employee form posts, the book's included.
        /// </summary>
        private static Dictionary<string, string> EmployeeForm(int number, string name, params (string Key, string Value)[] more)
        {
            // The defaults make a valid new employee. Keys in `more` override them or add book
            // fields.
            var form = new Dictionary<string, string>
            {
                ["IsUpdate"] = "False", ["Employee.Number"] = number.ToString(), ["Employee.NameAndSurname"] = name,
                ["Employee.IsEmployed"] = "true", ["Employee.CompanyId"] = "", ["EmployeeBook.Oib"] = "12345678902", ["EmployeeBook.Sex"] = ""
            };
            foreach (var (key, value) in more)
            {
                form[key] = value;
            }
            return form;
        }

        /// <summary>
        /// The fields the device form posts: one row per terminal mode, each with its default
        /// attendance status but the first.
        /// </summary>
        private Dictionary<string, string> DeviceForm(string name, int port, int firstStatusId, params (string Key, string Value)[] more)
        {
            var form = new Dictionary<string, string>
            {
                ["IsUpdate"] = "False", ["Device.DeviceModel"] = "ZKTeco", ["Device.Number"] = (port % 1000).ToString(),
                ["Device.Name"] = name, ["Device.IpAddress"] = TestData.TerminalAddress, ["Device.Port"] = port.ToString()
            };
            // Rows follow the order the service returns the modes in. Each row is indexed by that
            // position.
            var modes = Devices.GetDeviceModelAttendanceStatuses(DeviceModel.ZKTeco);
            for (var i = 0; i < modes.Count; i++)
            {
                form[$"Device.DeviceStatuses[{i}].DeviceModelAttendanceStatusId"] = modes[i].Id.ToString();
                form[$"Device.DeviceStatuses[{i}].AttendanceStatusId"] = (i == 0 ? firstStatusId : modes[i].DefaultAttendanceStatusNumber).ToString();
            }
            foreach (var (key, value) in more)
            {
                form[key] = value;
            }
            return form;
        }

        /// <summary>
        /// The licence's limit as the program itself reads it, as the features page shows it.
        /// </summary>
        private int Limit(string feature)
        {
            // Throws if the feature is missing or its value is not an integer.
            return int.Parse(_site.Resolve<IApplicationSettingsService>().GetFeatures().Single(f => f.Name == feature).Value);
        }

        private int AddEmployee(int number, string name)
        {
            _numbers.Add(number);
            return TestData.AddEmployee(_site, number, name);
        }

        private int AddDevice(int port, string address = TestData.TerminalAddress)
        {
            _devices.Add(TestData.AddDevice(_site, port, address));
            // Returns the id just added, which is the list's last entry.
            return _devices[^1];
        }

        private static FormUrlEncodedContent Fields(params (string Key, int Value)[] fields)
        {
            // Repeated keys are kept as separate pairs, which the group-edit form relies on for
            // `ids`.
            return new FormUrlEncodedContent(fields.Select(f => KeyValuePair.Create(f.Key, f.Value.ToString())));
        }

        private static async Task<string> Read(HttpResponseMessage response)
        {
            // HTML-decodes the body, so messages with Croatian letters can be compared as typed.
            return WebUtility.HtmlDecode(await response.Content.ReadAsStringAsync());
        }

        private static async Task<JToken> Search(SiteClient client, int number)
        {
            // Returns the first employee in the search result with that number, or null when none
            // has it. Deletions are checked through the null.
            return JObject.Parse(await client.GetPage("/Employees/Search"))["result"].FirstOrDefault(e => (int)e["number"] == number);
        }
    }
}
