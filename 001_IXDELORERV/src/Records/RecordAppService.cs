/*
 * Serves attendance records: a paged search grid limited to the caller's departments,
 * single-record reads, manual create and edit, and import of punches stored on a device. Create
 * and Update map the input onto a Record and call Validate before the repository write, which
 * rejects a second record of the same employee at the exact same time. DownloadRecords gets
 * punches through IDeviceAppService and matches them to employees by number. It keeps only punches
 * newer than each employee's latest record and turns device status codes into attendance statuses
 * through the model and device status tables.
 */
using Abp.Authorization;
using Abp.Domain.Repositories;
using Abp.UI;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Records.Dtos;
using IXDELOR.ERV.Reports.Dtos;
using System;
using System.Linq;

namespace IXDELOR.ERV.Records
{
    public class RecordAppService : ERVAppServiceBase, IRecordAppService
    {
        private readonly IRepository<Record> _recordRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<DeviceAttendanceStatus> _deviceAttendanceStatusRepository;
        private readonly IRepository<DeviceModelAttendanceStatus> _deviceModelAttendanceStatusRepository;
        private readonly IRepository<UserRoleDepartment> _userRoleDepartmentRepository;
        private readonly IDeviceAppService _deviceAppService;

        public RecordAppService(IRepository<Record> recordRepository, IRepository<Employee> employeeRepository, IRepository<DeviceAttendanceStatus> deviceAttendanceStatusRepository,
            IRepository<DeviceModelAttendanceStatus> deviceModelAttendanceStatusRepository, IRepository<UserRoleDepartment> userRoleDepartmentRepository, IDeviceAppService deviceAppService)
        {
            _recordRepository = recordRepository;
            _employeeRepository = employeeRepository;
            _deviceAttendanceStatusRepository = deviceAttendanceStatusRepository;
            _deviceModelAttendanceStatusRepository = deviceModelAttendanceStatusRepository;
            _userRoleDepartmentRepository = userRoleDepartmentRepository;
            _deviceAppService = deviceAppService;
        }

        /// <summary>
        /// Builds one query with device, employee and status loaded, narrows it by name, dates and
        /// department, and projects it to grid rows. It then sorts and pages, and localizes status
        /// names only for the returned page.
        /// </summary>
        public SearchRecordsOutput SearchRecords(SearchRecordsInput input)
        {
            var query = _recordRepository.GetAllIncluding(r => r.Device, r => r.Employee, r => r.AttendanceStatus);

            if (!string.IsNullOrEmpty(input.EmployeeNameAndSurname))
            {
                query = query.Where(r => r.Employee.NameAndSurname.Contains(input.EmployeeNameAndSurname));
            }

            if (input.BeginningDate.HasValue)
            {
                // Both sides are cut to their date part, so whole days are included: a record at
                // 23:59 on the ending day still passes the filter below.
                query = query.Where(r => r.CreationTime.Date >= input.BeginningDate.Value.Date);
            }

            if (input.EndingDate.HasValue)
            {
                query = query.Where(r => r.CreationTime.Date <= input.EndingDate.Value.Date);
            }

            var isGranted = PermissionChecker.IsGranted("Pages.Users");

            if (!isGranted)
            {
                var userDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == AbpSession.UserId);

                // A restricted caller with no department rows gets no department filter at all.
                if (userDepartments?.Count > 0)
                {
                    var departmentIds = userDepartments.Select(u => u.DepartmentId).Distinct().ToList();
                    // Employees without a department are left out for restricted callers.
                    query = query.Where(r => r.Employee.DepartmentId != null && departmentIds.Any(d => d == r.Employee.DepartmentId.Value));
                }
            }

            var records = query.Select(r => new SearchRecordsDto
            {
                RecordId = r.Id,
                DeviceName = r.Device.Name,
                EmployeeNumber = r.Employee.Number,
                EmployeeName = r.Employee.NameAndSurname,
                RecordDate = r.CreationTime,
                AttendanceStatusName = r.AttendanceStatus.Name,
                IsManual = r.IsManual
            });

            // A field that is no column of the grid leaves the rows unordered.
            if (!string.IsNullOrEmpty(input.OrderField) && typeof(SearchRecordsDto).GetProperty(input.OrderField) != null)
            {
                // Ordering by reflection cannot be translated to SQL, so the rows are sorted in
                // memory.
                records = records.ToList().AsQueryable();
                if (input.OrderByDescending)
                {
                    // Each row's value is read by reflection; every SearchRecordsDto property is a
                    // string, int, bool or DateTime, which the default comparer can order.
                    records = records.OrderByDescending(r => r.GetType().GetProperty(input.OrderField).GetValue(r));
                }
                else
                {
                    records = records.OrderBy(r => r.GetType().GetProperty(input.OrderField).GetValue(r));
                }
            }

            // Skip takes PageNumber as a count of rows, not of pages.
            var paginatedRecords = records.Skip(input.PageNumber).Take(input.PageLength).ToList();

            foreach (var record in paginatedRecords)
            {
                // Hyphens are removed to form the resource key, e.g. a status named Break-Out is
                // looked up as AttendanceStatus_Name_BreakOut.
                string attendanceStatusName = L("AttendanceStatus_Name_" + record.AttendanceStatusName?.Replace("-", ""));

                // A result containing a bracket is taken as an untranslated key, so the stored
                // name is kept.
                if (!attendanceStatusName.Contains("["))
                {
                    record.AttendanceStatusName = attendanceStatusName;
                }
            }

            // FilteredRecordsCount runs the filtered query again without paging; AllRecordsCount
            // counts every record, ignoring filters and departments.
            return new SearchRecordsOutput
            {
                Records = paginatedRecords,
                FilteredRecordsCount = records.Count(),
                AllRecordsCount = _recordRepository.Count()
            };
        }

        /// <summary>
        /// The repository Get throws when no record has this id; otherwise the entity is mapped to
        /// RecordDto.
        /// </summary>
        public RecordDto GetRecord(int id)
        {
            var record = _recordRepository.Get(id);
            return ObjectMapper.Map<RecordDto>(record);
        }

        /// <summary>
        /// Every record made here is flagged manual and must pass the duplicate check before
        /// insertion.
        /// </summary>
        public void Create(CreateUpdateRecordInput input)
        {
            Record record = ObjectMapper.Map<Record>(input);
            record.IsManual = true;
            Validate(record);
            _recordRepository.Insert(record);
        }

        /// <summary>
        /// The input is copied onto the stored entity, so members absent from the input, such as
        /// IsManual, keep their stored values; Validate skips this record's own id.
        /// </summary>
        public void Update(CreateUpdateRecordInput input)
        {
            Record record = _recordRepository.Get(input.Id);
            ObjectMapper.Map(input, record);
            Validate(record);
            _recordRepository.Update(record);
        }

        /// <summary>
        /// Returns without loading anything when the device has no punches; otherwise each
        /// employee's newer punches are inserted one by one, without Validate and without setting
        /// IsManual.
        /// </summary>
        public void DownloadRecords(DownloadRecordsInput input)
        {
            var inputDownloadDeviceRecords = new DownloadDeviceRecordsInput { DeviceId = input.DeviceId };
            var deviceRecords = _deviceAppService.DownloadRecords(inputDownloadDeviceRecords).ToList();

            if (deviceRecords.Count == 0)
            {
                return;
            }

            var employees = _employeeRepository.GetAllList();
            var device = _deviceAppService.GetDevice(input.DeviceId);
            var deviceAttendanceStatuses = _deviceAttendanceStatusRepository.GetAllList(d => d.DeviceId == input.DeviceId);
            var deviceModelAttendanceStatuses = _deviceModelAttendanceStatusRepository.GetAllList(d => d.DeviceModel == device.DeviceModel);

            foreach (var employee in employees)
            {
                // The newest record counts across all devices and manual entries: with a latest
                // record at 08:00, punches at 07:55 and 08:00 are skipped and one at 16:00 is
                // imported.
                var employeeLastRecord = _recordRepository.GetAll().
                        OrderByDescending(r => r.CreationTime).
                        FirstOrDefault(r => r.EmployeeId == employee.Id);

                var employeeDeviceRecords = deviceRecords.
                    Where(r => r.UserNumber == employee.Number);

                if (employeeLastRecord != null)
                {
                    employeeDeviceRecords = employeeDeviceRecords.Where(r => r.Date > employeeLastRecord.CreationTime);
                }

                var employeeDeviceRecordsList = employeeDeviceRecords.ToList();

                if (employeeDeviceRecordsList.Count > 0)
                {
                    foreach (var deviceRecord in employeeDeviceRecordsList)
                    {
                        // The punch's status code is matched to a model status by Number, then to
                        // this device's mapping of it; if either lookup finds nothing, status id 1
                        // is used.
                        var deviceModelAttendanceStatus = deviceModelAttendanceStatuses.FirstOrDefault(d => d.Number == deviceRecord.AttendanceStatus);
                        var deviceAttendanceStatus = deviceModelAttendanceStatus != null ?
                            deviceAttendanceStatuses.FirstOrDefault(d => d.DeviceModelAttendanceStatusId == deviceModelAttendanceStatus.Id) :
                            null;
                        var record = new Record
                        {
                            DeviceId = input.DeviceId,
                            EmployeeId = employee.Id,
                            AttendanceStatusId = deviceAttendanceStatus?.AttendanceStatusId ?? 1,
                            CreationTime = deviceRecord.Date
                        };
                        _recordRepository.Insert(record);
                    }
                }
            }
        }

        /// <summary>
        /// A duplicate is another record with the same employee and exactly equal CreationTime.
        /// Excluding record.Id lets an update pass against its own row. A match throws a localized
        /// user-friendly error.
        /// </summary>
        private void Validate(Record record)
        {
            Record recordFound = _recordRepository.FirstOrDefault(r => r.Id != record.Id && r.EmployeeId == record.EmployeeId && r.CreationTime == record.CreationTime);

            if (recordFound != null)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_RecordExists"));
            }
        }
    }
}
