/*
 * Pairs a list of employee DTOs with a single UpdateEmployeesInput.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Employees.Dtos;

namespace IXDELOR.ERV.Web.Models.Employees
{
    public class GroupEditViewModel
    {
        public List<EmployeeDto> Employees { get; set; }

        public UpdateEmployeesInput UpdateEmployees { get; set; }
    }
}
