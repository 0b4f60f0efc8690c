/*
 * Builds the tests' starting data through the shared SiteFixture. Devices and employees go in
 * through repositories and app services, each call wrapped in AsAdmin so it runs as tenant 1's
 * admin and commits its unit of work. Terminal enrolments and punches are written as JSON into the
 * terminals folder that the fixture points ZKEM_STANDIN_DIR at.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Abp.Domain.Repositories;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;
using Newtonsoft.Json.Linq;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// Data the tests start from. The licence's limit refuses new devices, so a terminal is stored
    /// straight into the table, and its in/out modes are then mapped through the device service.
    /// </summary>
    public static class TestData
    {
        public const string TerminalAddress = "127.0.0.1";

        public static int AddDevice(SiteFixture site, int port, string address = TerminalAddress)
        {
            // This insert runs in its own AsAdmin, so the row is committed and has an id before
            // the Update below needs it. The number is the port's last three digits, so port 4370
            // gives device number 370.
            var deviceId = site.AsAdmin(() => site.Resolve<IRepository<Device>>().InsertAndGetId(new Device
            {
                Number = port % 1000, Name = "Terminal " + port, IpAddress = address, Port = port, DeviceModel = DeviceModel.ZKTeco
            }));

            var devices = site.Resolve<IDeviceAppService>();
            var statuses = site.Resolve<IAttendanceStatusAppService>().GetAttendanceStatuses(new GetAttendanceStatusesInput());
            // Each of the model's in/out modes is mapped to the attendance status whose Number
            // equals the mode's default number. First throws if no status has that number.
            site.AsAdmin(() => devices.Update(new CreateUpdateDeviceInput
            {
                Id = deviceId, Number = port % 1000, Name = "Terminal " + port, IpAddress = address, Port = port,
                DeviceStatuses = devices.GetDeviceModelAttendanceStatuses(DeviceModel.ZKTeco)
                    .Select(m => new CreateUpdateDeviceAttendanceStatusInput
                    {
                        DeviceModelAttendanceStatusId = m.Id,
                        AttendanceStatusId = statuses.First(s => s.Number == m.DefaultAttendanceStatusNumber).Id
                    }).ToList()
            }));

            return deviceId;
        }

        public static int AddEmployee(SiteFixture site, int number, string name, int? departmentId = null)
        {
            var employees = site.Resolve<IEmployeeAppService>();
            site.AsAdmin(() => employees.CreateEmployeeAndBook(new CreateUpdateEmployeeAndBookInput
            {
                CreateUpdateEmployeeInput = new CreateUpdateEmployeeInput
                {
                    Number = number, NameAndSurname = name, IsEmployed = true, DepartmentId = departmentId
                },
                CreateUpdateEmployeeBookInput = new CreateUpdateEmployeeBookInput { Oib = "1234567890" + number % 10 }
            }));

            // Single throws unless exactly one employee has this number.
            return site.AsAdmin(() => site.Resolve<IRepository<Employee>>().Single(e => e.Number == number).Id);
        }

        public static void DeleteEmployees(SiteFixture site, params int[] numbers)
        {
            // An empty numbers array matches no employee, so nothing is deleted.
            site.AsAdmin(() => site.Resolve<IRepository<Employee>>().Delete(e => numbers.Contains(e.Number)));
        }

        /// <summary>
        /// Changes the terminal's state file, as the terminal itself would: enrolments and punches.
        /// </summary>
        public static void ChangeTerminal(SiteFixture site, int port, System.Action<JObject> change)
        {
            var file = Path.Combine(site.DataFolder, "terminals", $"{TerminalAddress}_{port}.json");
            var state = File.Exists(file) ? JObject.Parse(File.ReadAllText(file)) : new JObject();
            foreach (var list in new[] { "Users", "Fingerprints", "Faces", "Records" })
            {
                // Lists the file already has are kept. Missing ones start empty, so change can add
                // to any of the four without checking for null.
                state[list] ??= new JArray();
            }

            change(state);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, state.ToString());
        }
    }
}
