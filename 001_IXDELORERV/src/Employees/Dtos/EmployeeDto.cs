/*
 * Mirrors an employee's core fields for reading and writing. AutoMapper maps it both from and to
 * the Employee entity, and no validation is attached.
 */
using Abp.AutoMapper;

namespace IXDELOR.ERV.Employees.Dtos
{
    [AutoMapFrom(typeof(Employee))]
    [AutoMapTo(typeof(Employee))]
    public class EmployeeDto : Abp.Application.Services.Dto.EntityDto
    {
        public int Number { get; set; }
        public string NameAndSurname { get; set; }
        public string DevicePassword { get; set; }
        public string DeviceCardNumber { get; set; }
        public bool IsDeviceAdministrator { get; set; }
        public string Telephone { get; set; }
        public string CellPhone { get; set; }
        public string Email { get; set; }
        public bool IsEmployed { get; set; }
        public bool AutomaticAttendanceStatusAssignment { get; set; }
        public bool AutomaticShiftAssignment { get; set; }
        public int? CompanyId { get; set; }
        public int? ShiftId { get; set; }
        public int? ShiftGroupId { get; set; }
        public int? DepartmentId { get; set; }
        /// <summary>
        /// CreateUpdateEmployeeInput has no DepartmentName member, so this value is not carried
        /// over when a dto is mapped to that input.
        /// </summary>
        public string DepartmentName { get; set; }
    }
}
