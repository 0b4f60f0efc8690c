/*
 * Holds an optional single employee id and a list of employee ids.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class GetEmployeesInput
    {
        public int? EmployeeId { get; set; }
        public List<int> EmployeeIds { get; set; }
    }
}
