/*
 * Manages employee records and keeps them in step with attendance devices. Search, GetEmployees
 * and the single-employee get, update and delete methods limit what a caller reaches to their
 * assigned departments, unless the caller holds the Pages.Users permission. The download, upload
 * and delete methods read a flag set and, for each flag that is set, pass the work to a private
 * handler. These handlers exchange users, fingerprints and faces with a device through the device
 * service, matching device users to employees by number. Employees are downloaded and saved before
 * fingerprints and faces, so those handlers can find newly created employees.
 */
using Abp.Application.Services.Dto;
using Abp.Authorization;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.UI;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Faces;
using IXDELOR.ERV.Fingerprints;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using IXDELOR.ERV.Authorization.Users;
using Abp.Application.Features;
using Abp.Extensions;
using Abp.Runtime.Security;

namespace IXDELOR.ERV.Employees
{
    public class EmployeeAppService : ERVAppServiceBase, IEmployeeAppService
    {
        private readonly IRepository<Employee> _employeeRepository;

        private readonly IRepository<EmployeeBook> _employeeBookRepository;

        private readonly IRepository<Fingerprint> _fingerprintRepository;

        private readonly IRepository<Face> _faceRepository;

        /// <summary>
        /// Department assignments per user; when a user without Pages.Users has any, they limit
        /// which employees that user can list or change.
        /// </summary>
        private readonly IRepository<UserRoleDepartment> _userRoleDepartmentRepository;

        /// <summary>
        /// All traffic with physical devices goes through this service; this class only maps
        /// between device DTOs and stored entities.
        /// </summary>
        private readonly IDeviceAppService _deviceAppService;

        public EmployeeAppService(
            IRepository<Employee> employeeRepository,
            IRepository<EmployeeBook> employeeBookRepository,
            IRepository<Fingerprint> fingerprintRepository,
            IRepository<Face> faceRepository,
            IRepository<UserRoleDepartment> userRoleDepartmentRepository,
            IDeviceAppService deviceAppService)
        {
            _employeeRepository = employeeRepository;
            _employeeBookRepository = employeeBookRepository;
            _fingerprintRepository = fingerprintRepository;
            _faceRepository = faceRepository;
            _userRoleDepartmentRepository = userRoleDepartmentRepository;
            _deviceAppService = deviceAppService;
        }

        public List<SearchOutput> Search(SearchInput input)
        {
            // Loads every employee with its related entities into memory; the department filter
            // below then runs on the loaded list, not in the database.
            var employees = _employeeRepository.GetAllIncluding(
                e => e.Company,
                e => e.Department,
                e => e.Shift,
                e => e.ShiftGroup).ToList();

            if (!IsGranted("Pages.Users"))
            {
                var userRoleDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == AbpSession.UserId);
                // A user with no department assignments is not restricted and gets every employee,
                // the same as a Pages.Users holder.
                if (userRoleDepartments?.Count > 0)
                {
                    var departmentIds = userRoleDepartments.Select(u => u.DepartmentId).Distinct().ToList();

                    // Keeps only employees that have a department and whose department is among
                    // the user's, so employees without a department are hidden from restricted
                    // users.
                    employees = employees.Where(e => e.DepartmentId.HasValue && departmentIds.Any(d => d == e.DepartmentId.Value)).ToList();
                }
            }

            return ObjectMapper.Map<List<SearchOutput>>(employees);
        }

        public List<EmployeeDto> GetEmployees(GetEmployeesInput input)
        {
            // Filters are added to the query and run in the database on the final ToList; the id
            // filter and the id-list filter combine with AND when both are given.
            var query = _employeeRepository.GetAllIncluding(e => e.Department);

            if (input.EmployeeId.HasValue)
            {
                query = query.Where(e => e.Id == input.EmployeeId.Value);
            }
            if (input.EmployeeIds?.Count > 0)
            {
                query = query.Where(e => input.EmployeeIds.Any(i => i == e.Id));
            }

            if (!IsGranted("Pages.Users"))
            {
                var userRoleDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == AbpSession.UserId);
                if (userRoleDepartments?.Count > 0)
                {
                    var departmentIds = userRoleDepartments.Select(u => u.DepartmentId).Distinct().ToList();

                    // Same department rule as Search, applied on the query here rather than on a
                    // loaded list.
                    query = query.Where(e => e.DepartmentId.HasValue && departmentIds.Any(d => d == e.DepartmentId.Value));
                }
            }

            return ObjectMapper.Map<List<EmployeeDto>>(query.ToList());
        }

        public EmployeeDto GetEmployee(int id)
        {
            var employee = _employeeRepository.Get(id);
            // Throws not-found instead of returning an employee from a department the caller may
            // not reach.
            CheckDepartment(employee);
            return ObjectMapper.Map<EmployeeDto>(employee);
        }

        public EmployeeBookDto GetEmployeeBook(int employeeId)
        {
            // Returns the first book linked to the employee; when there is none, what the mapped
            // result is depends on the object mapper's null handling.
            var employeeBook = _employeeBookRepository.GetAll().FirstOrDefault(e => e.EmployeeId == employeeId);
            return ObjectMapper.Map<EmployeeBookDto>(employeeBook);
        }

        public int GetFirstAvailableNumber()
        {
            var numbers = _employeeRepository.GetAll().Select(d => d.Number).ToList();
            // Returns the smallest positive number not yet used by any employee; for stored
            // numbers 1, 2 and 4 the result is 3, and for no employees it is 1.
            return Enumerable.Range(1, int.MaxValue).Except(numbers).First();
        }

        public void CreateEmployeeAndBook(CreateUpdateEmployeeAndBookInput input)
        {
            var employees = _employeeRepository.GetAllList();
            // The feature value is stored encrypted and is decrypted and converted to an int
            // before it is compared.
            var employeeCountStr = FeatureChecker.GetValue("MaxEmployeeCount");
            var maxEmployeeCount = SimpleStringCipher.Instance.Decrypt(employeeCountStr).To<int>();

            // Check whether tenant has reached its max count limit.
            if (employees.Count >= maxEmployeeCount)
            {
                throw new UserFriendlyException(L("Error"), L("Feature_Validation_MaxEmployeeCount", maxEmployeeCount));
            }

            var employee = ObjectMapper.Map<Employee>(input.CreateUpdateEmployeeInput);
            var employeeBook = ObjectMapper.Map<EmployeeBook>(input.CreateUpdateEmployeeBookInput);

            // Rejects a number already used by another employee; a new employee's Id is still the
            // default, so any existing employee with the same number matches.
            Validate(employee);

            var employeeId = _employeeRepository.InsertAndGetId(employee);
            // Flushes the new employee before the book is linked to it by employeeId.
            CurrentUnitOfWork.SaveChanges();

            employeeBook.EmployeeId = employeeId;
            _employeeBookRepository.Insert(employeeBook);
        }

        public void UpdateEmployeeAndBook(CreateUpdateEmployeeAndBookInput input)
        {
            var employeeId = input.CreateUpdateEmployeeInput.Id;
            var employee = _employeeRepository.Get(employeeId);
            // The department check runs before any input is mapped onto the loaded entity.
            CheckDepartment(employee);
            var employeeBook = _employeeBookRepository.FirstOrDefault(e => e.EmployeeId == employeeId);

            // Maps the input onto the loaded entity and book so that fields the input does not
            // carry keep their stored values.
            var employeeToUpdate = ObjectMapper.Map(input.CreateUpdateEmployeeInput, employee);
            var employeeBookToUpdate = ObjectMapper.Map(input.CreateUpdateEmployeeBookInput, employeeBook);

            Validate(employeeToUpdate);

            _employeeRepository.Update(employeeToUpdate);
            // When the employee has no book yet, the mapped book is inserted and linked to the
            // employee; otherwise the existing book is updated.
            if (employeeBook == null)
            {
                employeeBookToUpdate.EmployeeId = employee.Id;
                _employeeBookRepository.Insert(employeeBookToUpdate);
            }
            else
            {
                _employeeBookRepository.Update(employeeBookToUpdate);
            }
        }

        public void UpdateEmployees(UpdateEmployeesInput input)
        {
            // Ids in the input that match no employee are ignored.
            var employees = _employeeRepository.GetAllList(e => input.EmployeeIds.Any(i => i == e.Id));
            foreach (var employee in employees)
            {
                // An employee outside the caller's departments throws and stops the loop, so the
                // employees after it are not updated.
                CheckDepartment(employee);
                // Applies the same input to every selected employee.
                ObjectMapper.Map(input, employee);
                _employeeRepository.Update(employee);
            }
        }

        public void Delete(int id)
        {
            var employee = _employeeRepository.Get(id);
            CheckDepartment(employee);
            _employeeRepository.Delete(employee);
        }


        public void DownloadEmployees(DownloadEmployeesInput input)
        {
            // The integer from the input is read as a flag set, so several parts can be downloaded
            // in one call.
            var option = (EmployeeDownloadOption)input.EmployeeDownloadOptions;

            if (option.HasFlag(EmployeeDownloadOption.Employee))
            {
                HandleEmployeesDownload(input.DeviceId);
                // Saves the employees inserted from the device now, because the fingerprint and
                // face handlers look employees up by number in the database.
                CurrentUnitOfWork.SaveChanges();
            }
            if (option.HasFlag(EmployeeDownloadOption.Fingerprint))
            {
                HandleFingerprintsDownload(input.DeviceId);
            }
            if (option.HasFlag(EmployeeDownloadOption.Face))
            {
                HandleFacesDownload(input.DeviceId);
            }
        }

        public void UploadEmployees(UploadEmployeesInput input)
        {
            // Each flag is handled on its own; together, the employees are sent first, then their
            // fingerprints, then their faces.
            var option = (EmployeeUploadOption)input.EmployeeUploadOptions;

            if (option.HasFlag(EmployeeUploadOption.Employee))
            {
                HandleEmployeesUpload(input.DeviceId, input.EmployeeIds);
            }
            if (option.HasFlag(EmployeeUploadOption.Fingerprint))
            {
                HandleFingerprintsUpload(input.DeviceId, input.EmployeeIds);
            }
            if (option.HasFlag(EmployeeUploadOption.Face))
            {
                HandleFacesUpload(input.DeviceId, input.EmployeeIds);
            }
        }

        public void DeleteEmployees(DeleteEmployeesInput input)
        {
            var option = (EmployeeDeleteOption)input.DeleteEmployeeOptions;

            // Loaded without tracking because the rows are only read here: their numbers go to the
            // device and their ids to the database delete.
            var employees = _employeeRepository.GetAll().Where(e => input.EmployeeIds.Any(i => i == e.Id)).AsNoTracking().ToList();

            if (option.HasFlag(EmployeeDeleteOption.Device))
            {
                // With no device given, the device service is called with id 0.
                var deviceId = input.DeviceId ?? 0;
                var userNumbers = employees.Select(e => e.Number).ToList();
                var inp = new DeleteUsersInput
                {
                    DeviceId = deviceId,
                    UserNumbers = userNumbers
                };
                _deviceAppService.DeleteUsers(inp);
            }

            if (option.HasFlag(EmployeeDeleteOption.Database))
            {
                var employeeIds = employees.Select(e => e.Id).ToList();
                // Only ids of employees that were found are deleted, so unknown ids in the input
                // have no effect.
                _employeeRepository.Delete(e => employeeIds.Any(i => i == e.Id));
            }
        }

        private void Validate(Employee employee)
        {
            // Uniqueness is checked against all stored employees except the one being validated,
            // so an employee can keep its own number on update.
            var checkEmployee = _employeeRepository.GetAll().Any(d => d.Id != employee.Id && d.Number == employee.Number);
            if (checkEmployee)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_EmployeeNumberExists"));
            }
        }

        /// <summary>
        /// A user limited to departments reaches only the employees of those departments, as the
        /// lists show them; any other employee is not found.
        /// </summary>
        private void CheckDepartment(Employee employee)
        {
            // Uses the same permission and assignment rules as the list methods, so a single
            // lookup and a list agree on which employees the caller can reach.
            if (!IsGranted("Pages.Users"))
            {
                var userRoleDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == AbpSession.UserId);
                if (userRoleDepartments?.Count > 0 && !userRoleDepartments.Any(u => u.DepartmentId == employee.DepartmentId))
                {
                    // Reports not-found rather than a permission error, so an employee outside the
                    // caller's departments looks as if it did not exist.
                    throw new EntityNotFoundException(typeof(Employee), employee.Id);
                }
            }
        }

        private void HandleEmployeesDownload(int deviceId)
        {
            var input = new DownloadUsersInput
            {
                DeviceId = deviceId
            };
            // Nothing is changed in the database when the device returns no users.
            var users = _deviceAppService.DownloadUsers(input).ToList();

            if (users.Count == 0)
            {
                return;
            }

            var userNumbers = users.Select(z => z.Number).ToList();
            // Loads only the employees whose numbers appear on the device, without tracking; the
            // update branch below attaches them again through Update.
            var employees = _employeeRepository.GetAll().Where(e => userNumbers.Any(d => d == e.Number))
                .AsNoTracking().ToList();

            foreach (var user in users)
            {
                // Device users are matched to employees by number alone; the name decides between
                // the update and replace branches.
                var employee = employees.FirstOrDefault(e => e.Number == user.Number);
                if (employee == null)
                {
                    //insert employee
                    var entity = MapDeviceUserToEmployee(null, user);
                    _employeeRepository.Insert(entity);
                }
                else if (employee.NameAndSurname == user.Name)
                {
                    //update employee
                    MapDeviceUserToEmployee(employee, user);
                    // Same number and same name: the device fields overwrite the stored ones on
                    // the same instance, so the return value of the mapper is not needed.
                    _employeeRepository.Update(employee);
                }
                else
                {
                    //delete and insert employee
                    _employeeRepository.Delete(employee.Id);

                    var entity = MapDeviceUserToEmployee(null, user);
                    _employeeRepository.Insert(entity);
                }
            }
        }

        private void HandleEmployeesUpload(int deviceId, List<int> employeeIds)
        {
            var users = new List<DeviceUserDto>();

            // Ids that match no employee are skipped; if none match, an empty user list is still
            // sent to the device.
            var employees = _employeeRepository.GetAllList(e => employeeIds.Any(ei => ei == e.Id));
            foreach (var employee in employees)
            {
                users.Add(new DeviceUserDto
                {
                    Number = employee.Number,
                    Name = employee.NameAndSurname,
                    Password = employee.DevicePassword,
                    CardNumber = employee.DeviceCardNumber,
                    IsDeviceAdministrator = employee.IsDeviceAdministrator
                });
            }

            var input = new UploadUsersInput
            {
                DeviceId = deviceId,
                Users = users
            };
            _deviceAppService.UploadUsers(input);
        }

        private void HandleFingerprintsDownload(int deviceId)
        {
            var input = new DownloadFingerprintsInput
            {
                DeviceId = deviceId
            };
            var deviceFingerprints = _deviceAppService.DownloadFingerprints(input).ToList();

            if (deviceFingerprints.Count == 0)
            {
                return;
            }

            // The device model of the first entry is taken for all entries, and only stored
            // fingerprints of that model are loaded for comparison.
            var deviceModel = deviceFingerprints.First().DeviceModel;

            var employeeNumbers = deviceFingerprints.Select(d => d.UserNumber).Distinct().ToList();
            var employees = _employeeRepository.GetAllList(e => employeeNumbers.Any(en => en == e.Number));
            var employeeIds = employees.Select(e => e.Id).ToList();
            var employeeFingerprints = _fingerprintRepository.GetAllList(f =>
                    employeeIds.Any(e => e == f.EmployeeId) && f.DeviceModel == deviceModel);

            foreach (var deviceFingerprint in deviceFingerprints)
            {
                // A device fingerprint is used only when both the number and the name match a
                // stored employee; entries whose name differs are skipped.
                var employee = employees.FirstOrDefault(e => e.Number == deviceFingerprint.UserNumber && e.NameAndSurname == deviceFingerprint.UserName);
                if (employee == null)
                {
                    continue;
                }

                // An existing fingerprint is identified by employee and finger number; for
                // employee 7 and finger 3 a second download replaces the template instead of
                // adding a row.
                var fingerprint = employeeFingerprints.FirstOrDefault(f =>
                        f.EmployeeId == employee.Id && f.Number == deviceFingerprint.FingerprintNumber);

                if (fingerprint == null)
                {
                    //insert fingerprint
                    var entity = new Fingerprint
                    {
                        Number = deviceFingerprint.FingerprintNumber,
                        EmployeeId = employee.Id,
                        Template = deviceFingerprint.Template,
                        DeviceModel = deviceFingerprint.DeviceModel
                    };
                    _fingerprintRepository.Insert(entity);
                }
                else
                {
                    // update fingerprint
                    fingerprint.Template = deviceFingerprint.Template;
                    _fingerprintRepository.Update(fingerprint);
                }
            }

            // delete fingerprint that is not at the device
            foreach (var employeeFingerprint in employeeFingerprints)
            {
                var employee = employees.FirstOrDefault(e => e.Id == employeeFingerprint.EmployeeId);
                if (employee == null)
                {
                    continue;
                }
                // Presence on the device is tested by fingerprint number and user name.
                var existsAtDevice = deviceFingerprints.FirstOrDefault(f =>
                    f.FingerprintNumber == employeeFingerprint.Number && f.UserName == employee.NameAndSurname) != null;
                if (!existsAtDevice)
                {
                    _fingerprintRepository.Delete(employeeFingerprint);
                }
            }
        }

        private void HandleFingerprintsUpload(int deviceId, List<int> employeeIds)
        {
            var fingerprintDtos = new List<DeviceFingerprintDto>();

            var employees = _employeeRepository.GetAllList(e => employeeIds.Any(ei => ei == e.Id));
            // Every stored fingerprint of the listed employees is sent, whatever its device model.
            var fingerprints = _fingerprintRepository.GetAllList(f => employeeIds.Any(ei => ei == f.EmployeeId));
            foreach (var fingerprint in fingerprints)
            {
                // Each fingerprint was loaded by the same employee ids, so its employee is
                // expected in the list; First throws if it is missing.
                var employee = employees.First(e => e.Id == fingerprint.EmployeeId);
                fingerprintDtos.Add(new DeviceFingerprintDto
                {
                    UserNumber = employee.Number,
                    FingerprintNumber = fingerprint.Number,
                    Template = fingerprint.Template
                });
            }

            var input = new UploadFingerprintsInput
            {
                DeviceId = deviceId,
                Fingerprints = fingerprintDtos
            };
            _deviceAppService.UploadFingerprints(input);
        }

        private void HandleFacesDownload(int deviceId)
        {
            var input = new DownloadFacesInput
            {
                DeviceId = deviceId
            };
            var deviceFaces = _deviceAppService.DownloadFaces(input).ToList();

            if (deviceFaces.Count == 0)
            {
                return;
            }

            // As with fingerprints, the first face's device model selects which stored faces are
            // compared and possibly deleted.
            var deviceModel = deviceFaces.First().DeviceModel;

            var employeeNumbers = deviceFaces.Select(d => d.UserNumber).Distinct().ToList();
            var employees = _employeeRepository.GetAllList(e => employeeNumbers.Any(en => en == e.Number));
            var employeeIds = employees.Select(e => e.Id).ToList();
            var employeeFaces = _faceRepository.GetAllList(f =>
                    employeeIds.Any(e => e == f.EmployeeId) && f.DeviceModel == deviceModel);

            foreach (var deviceFace in deviceFaces)
            {
                // Faces use the same rules as fingerprints: the number and name must both match,
                // and existing faces are found by employee and face number and then updated.
                var employee = employees.FirstOrDefault(e => e.Number == deviceFace.UserNumber && e.NameAndSurname == deviceFace.UserName);
                if (employee == null)
                {
                    continue;
                }

                var face = employeeFaces.FirstOrDefault(f =>
                        f.EmployeeId == employee.Id && f.Number == deviceFace.FaceNumber);

                if (face == null)
                {
                    //insert face
                    var entity = new Face
                    {
                        Number = deviceFace.FaceNumber,
                        EmployeeId = employee.Id,
                        Template = deviceFace.Template,
                        DeviceModel = deviceFace.DeviceModel
                    };
                    _faceRepository.Insert(entity);
                }
                else
                {
                    // update face
                    face.Template = deviceFace.Template;
                    _faceRepository.Update(face);
                }
            }

            // delete face that is not at the device
            foreach (var employeeFace in employeeFaces)
            {
                var employee = employees.FirstOrDefault(e => e.Id == employeeFace.EmployeeId);
                if (employee == null)
                {
                    continue;
                }
                var existsAtDevice = deviceFaces.FirstOrDefault(f =>
                    f.FaceNumber == employeeFace.Number && f.UserName == employee.NameAndSurname) != null;
                if (!existsAtDevice)
                {
                    _faceRepository.Delete(employeeFace);
                }
            }
        }

        private void HandleFacesUpload(int deviceId, List<int> employeeIds)
        {
            var faceDtos = new List<DeviceFaceDto>();

            var employees = _employeeRepository.GetAllList(e => employeeIds.Any(ei => ei == e.Id));
            // Every stored face of the listed employees is sent, whatever its device model.
            var faces = _faceRepository.GetAllList(f => employeeIds.Any(ei => ei == f.EmployeeId));
            foreach (var face in faces)
            {
                var employee = employees.First(e => e.Id == face.EmployeeId);
                faceDtos.Add(new DeviceFaceDto
                {
                    UserNumber = employee.Number,
                    FaceNumber = face.Number,
                    Template = face.Template
                });
            }

            var input = new UploadFacesInput
            {
                DeviceId = deviceId,
                Faces = faceDtos
            };
            _deviceAppService.UploadFaces(input);
        }

        private Employee MapDeviceUserToEmployee(Employee employee, DeviceUserDto user)
        {
            // With null, a new employee is created; otherwise the given instance is overwritten
            // and returned. Only these device fields are set, so other fields of an existing
            // employee keep their values.
            var entity = employee ?? new Employee();
            entity.Number = user.Number;
            entity.NameAndSurname = user.Name;
            entity.DevicePassword = user.Password;
            entity.DeviceCardNumber = user.CardNumber;
            entity.IsDeviceAdministrator = user.IsDeviceAdministrator;
            return entity;
        }
    }
}
