using System;
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.Domain.Repositories;
using Abp.Runtime.Security;
using Abp.UI;
using Abp.Application.Features;
using IXDELOR.ERV.Companies;
using IXDELOR.ERV.Companies.Dtos;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Faces;
using IXDELOR.ERV.Fingerprints;
using IXDELOR.ERV.Holidays;
using IXDELOR.ERV.Holidays.Dtos;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Records.Dtos;
using IXDELOR.ERV.Roles;
using IXDELOR.ERV.Roles.Dto;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    /// <summary>
    /// The application services through the real modules of the running site.
    /// </summary>
    [Collection("Site")]
    public class ServiceTests
    {
        private readonly SiteFixture _site;

        public ServiceTests(SiteFixture site)
        {
            _site = site;
        }

        [Fact]
        public void Company_department_and_holiday_are_created_updated_and_deleted()
        {
            var companies = _site.Resolve<ICompanyAppService>();
            _site.AsAdmin(() => companies.Create(new CreateUpdateCompanyInput { Name = "Drvo d.o.o.", City = "Split" }));
            var company = companies.GetCompanies(new GetCompaniesInput()).Single(c => c.Name == "Drvo d.o.o.");
            _site.AsAdmin(() => companies.Update(new CreateUpdateCompanyInput { Id = company.Id, Name = "Drvo plus d.o.o.", City = "Split" }));
            Assert.Equal("Drvo plus d.o.o.", companies.GetCompany(company.Id).Name);
            _site.AsAdmin(() => companies.Delete(company.Id));
            Assert.DoesNotContain(companies.GetCompanies(new GetCompaniesInput()), c => c.Id == company.Id);

            var departments = _site.Resolve<IDepartmentAppService>();
            _site.AsAdmin(() => departments.Create(new CreateUpdateDepartmentInput { Name = "Skladište" }));
            var department = departments.GetDepartments(new GetDepartmentsInput()).Single(d => d.Name == "Skladište");
            _site.AsAdmin(() => departments.Update(new CreateUpdateDepartmentInput { Id = department.Id, Name = "Veleprodaja" }));
            Assert.Equal("Veleprodaja", departments.GetDepartment(department.Id).Name);
            _site.AsAdmin(() => departments.Delete(department.Id));
            Assert.DoesNotContain(departments.GetDepartments(new GetDepartmentsInput()), d => d.Id == department.Id);

            var holidays = _site.Resolve<IHolidayAppService>();
            _site.AsAdmin(() => holidays.Create(new CreateUpdateHolidayInput { Name = "Božić", Date = new DateTime(2026, 12, 25) }));
            var holiday = holidays.GetHolidays(new GetHolidaysInput()).Single(h => h.Name == "Božić");
            _site.AsAdmin(() => holidays.Update(new CreateUpdateHolidayInput { Id = holiday.Id, Name = "Sveti Stjepan", Date = new DateTime(2026, 12, 26) }));
            Assert.Equal(new DateTime(2026, 12, 26), holidays.GetHoliday(holiday.Id).Date);
            _site.AsAdmin(() => holidays.Delete(holiday.Id));
            Assert.DoesNotContain(holidays.GetHolidays(new GetHolidaysInput()), h => h.Id == holiday.Id);
        }

        [Fact]
        public async Task Role_is_created_with_permissions_and_read_back()
        {
            var roles = _site.Resolve<IRoleAppService>();
            RoleDto created = null;
            await _site.AsAdminAsync(async () => created = await roles.CreateAsync(new CreateRoleDto
            {
                Name = "Voditelj", DisplayName = "Voditelj smjene", Permissions = new() { "Pages.Devices" }
            }));

            RoleDto read = null;
            await _site.AsAdminAsync(async () => read = await roles.GetAsync(new EntityDto<int>(created.Id)));
            Assert.Equal("Voditelj smjene", read.DisplayName);
            Assert.Equal(new[] { "Pages.Devices" }, read.Permissions);

            await _site.AsAdminAsync(() => roles.DeleteAsync(new EntityDto<int>(created.Id)));
        }

        [Fact]
        public void Employee_is_created_with_its_book()
        {
            var employees = _site.Resolve<IEmployeeAppService>();
            var id = TestData.AddEmployee(_site, 501, "Ana Anić");

            Assert.Contains(_site.AsAdmin(() => employees.Search(new SearchInput())), e => e.Id == id && e.NameAndSurname == "Ana Anić");
            Assert.Equal("12345678901", _site.AsAdmin(() => employees.GetEmployeeBook(id)).Oib);

            TestData.DeleteEmployees(_site, 501);
        }

        [Fact]
        public void Employees_uploaded_to_a_terminal_come_back_as_users_fingerprints_and_faces()
        {
            const int port = 4371;
            var deviceId = TestData.AddDevice(_site, port);
            var first = TestData.AddEmployee(_site, 511, "Ivo Ivić");
            var second = TestData.AddEmployee(_site, 512, "Eva Ević");
            var employees = _site.Resolve<IEmployeeAppService>();

            _site.AsAdmin(() => employees.UploadEmployees(new UploadEmployeesInput
            {
                DeviceId = deviceId, EmployeeUploadOptions = (int)EmployeeUploadOption.Employee, EmployeeIds = new() { first, second }
            }));

            // Enrolled at the terminal: a finger and a face of the first, and a new user.
            TestData.ChangeTerminal(_site, port, terminal =>
            {
                Assert.Equal(2, ((JArray)terminal["Users"]).Count);
                ((JArray)terminal["Users"]).Add(JObject.FromObject(new { EnrollNumber = "513", Name = "Novi Radnik", Privilege = 0, Enabled = true }));
                ((JArray)terminal["Fingerprints"]).Add(JObject.FromObject(new { EnrollNumber = "511", FingerIndex = 6, Flag = 1, Template = "FINGER-511" }));
                ((JArray)terminal["Faces"]).Add(JObject.FromObject(new { EnrollNumber = "511", FaceIndex = 50, Template = "FACE-511", Length = 8 }));
            });

            _site.AsAdmin(() => employees.DownloadEmployees(new DownloadEmployeesInput
            {
                DeviceId = deviceId,
                EmployeeDownloadOptions = (int)(EmployeeDownloadOption.Employee | EmployeeDownloadOption.Fingerprint | EmployeeDownloadOption.Face)
            }));

            _site.AsAdmin(() =>
            {
                Assert.Contains(_site.Resolve<IRepository<Employee>>().GetAllList(), e => e.Number == 513 && e.NameAndSurname == "Novi Radnik");
                Assert.Contains(_site.Resolve<IRepository<Fingerprint>>().GetAllList(), f => f.EmployeeId == first && f.Number == 6 && f.Template == "FINGER-511");
                Assert.Contains(_site.Resolve<IRepository<Face>>().GetAllList(), f => f.EmployeeId == first && f.Number == 50 && f.Template == "FACE-511");
            });

            TestData.DeleteEmployees(_site, 511, 512, 513);
        }

        [Fact]
        public void Punches_in_the_terminal_log_are_downloaded_as_records_with_their_statuses()
        {
            const int port = 4372;
            var deviceId = TestData.AddDevice(_site, port);
            var employeeId = TestData.AddEmployee(_site, 521, "Iva Ivić");
            TestData.ChangeTerminal(_site, port, terminal =>
            {
                ((JArray)terminal["Records"]).Add(JObject.FromObject(new { EnrollNumber = "521", VerifyMode = 1, InOutMode = 0, Time = "2026-11-02T07:58:00" }));
                ((JArray)terminal["Records"]).Add(JObject.FromObject(new { EnrollNumber = "521", VerifyMode = 1, InOutMode = 1, Time = "2026-11-02T16:03:00" }));
            });

            _site.AsAdmin(() => _site.Resolve<IRecordAppService>().DownloadRecords(new DownloadRecordsInput { DeviceId = deviceId }));

            var records = _site.AsAdmin(() => _site.Resolve<IRepository<Records.Record>>().GetAllIncluding(r => r.AttendanceStatus)
                .Where(r => r.EmployeeId == employeeId).OrderBy(r => r.CreationTime).ToList());
            Assert.Equal(new[] { new DateTime(2026, 11, 2, 7, 58, 0), new DateTime(2026, 11, 2, 16, 3, 0) }, records.Select(r => r.CreationTime));
            Assert.Equal(new[] { "Check-In", "Check-Out" }, records.Select(r => r.AttendanceStatus.Name));
            Assert.All(records, r => Assert.Equal(deviceId, r.DeviceId));

            TestData.DeleteEmployees(_site, 521);
        }

        [Fact]
        public void Creating_past_the_licence_limits_is_refused()
        {
            // The licence's default allows no device at all.
            var device = Assert.Throws<UserFriendlyException>(() => _site.AsAdmin(() => _site.Resolve<IDeviceAppService>().Create(new CreateUpdateDeviceInput
            {
                Number = 1, Name = "Ulaz", IpAddress = TestData.TerminalAddress, Port = 4370, DeviceStatuses = new()
            })));
            Assert.Equal("Dosegnut je najveći dopušteni broj uređaja (0).", device.Details);

            // A lower employee limit, stored the way the licence stores it.
            var features = _site.Resolve<IRepository<TenantFeatureSetting, long>>();
            var original = _site.AsAdmin(() => features.Single(f => f.Name == "MaxEmployeeCount").Value);
            var count = _site.AsAdmin(() => _site.Resolve<IRepository<Employee>>().Count());
            _site.AsAdmin(() => features.Single(f => f.Name == "MaxEmployeeCount").Value = SimpleStringCipher.Instance.Encrypt(count.ToString()));
            try
            {
                var employee = Assert.Throws<UserFriendlyException>(() => TestData.AddEmployee(_site, 531, "Previše Zaposlenih"));
                Assert.Contains($"({count})", employee.Details);
            }
            finally
            {
                _site.AsAdmin(() => features.Single(f => f.Name == "MaxEmployeeCount").Value = original);
            }
        }

        [Fact]
        public void A_second_record_of_an_employee_at_the_same_time_is_refused()
        {
            var employeeId = TestData.AddEmployee(_site, 541, "Marko Marić");
            var records = _site.Resolve<IRecordAppService>();
            var input = new CreateUpdateRecordInput { EmployeeId = employeeId, AttendanceStatusId = 1, CreationTime = new DateTime(2026, 11, 3, 8, 0, 0) };

            _site.AsAdmin(() => records.Create(input));
            var refused = Assert.Throws<UserFriendlyException>(() => _site.AsAdmin(() => records.Create(input)));
            Assert.Equal("Zapis za tog zaposlenika u to vrijeme već postoji.", refused.Details);

            TestData.DeleteEmployees(_site, 541);
        }

        [Fact]
        public void A_terminal_at_an_address_the_network_refuses_gives_the_connection_error()
        {
            var deviceId = TestData.AddDevice(_site, 4373, "999.1.1.1");

            var refused = Assert.Throws<UserFriendlyException>(() => _site.AsAdmin(() =>
                _site.Resolve<IDeviceAppService>().ExecuteCommand(new ExecuteCommandInput { DeviceId = deviceId, CommandId = (int)DeviceModelCommand.OpenDoor })));
            Assert.Equal("Povezivanje s uređajem nije uspjelo.", refused.Details);
        }
    }
}
