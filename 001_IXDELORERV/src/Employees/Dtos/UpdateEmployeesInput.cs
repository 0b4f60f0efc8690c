/*
 * Holds one set of flags and assignments together with the ids of the employees they are meant
 * for.
 */
using Abp.AutoMapper;
using System.Collections.Generic;

namespace IXDELOR.ERV.Employees.Dtos
{
    [AutoMapTo(typeof(Employee))]
    public class UpdateEmployeesInput
    {
        public bool IsDeviceAdministrator { get; set; }

        public bool IsEmployed { get; set; }

        public bool AutomaticShiftAssignment { get; set; }

        public bool AutomaticAttendanceStatusAssignment { get; set; }

        public int? CompanyId { get; set; }

        public int? ShiftId { get; set; }
        public int? DepartmentId { get; set; }

        /// <summary>
        /// Employee has no member to receive this list, so the AutoMapTo mapping does not copy it.
        /// </summary>
        public List<int> EmployeeIds { get; set; }
    }
}
