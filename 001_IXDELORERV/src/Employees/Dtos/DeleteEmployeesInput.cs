/*
 * Asks for the listed employees to be deleted, with an optional device and an option code.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Employees.Dtos
{
    public class DeleteEmployeesInput
    {
        public int? DeviceId { get; set; }

        public int DeleteEmployeeOptions { get; set; }

        public List<int> EmployeeIds { get; set; }
    }
}
