/*
 * Holds a nullable device id, an integer delete-options value and a list of employee DTOs.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;

namespace IXDELOR.ERV.Web.Models.Employees
{
    public class DeleteViewModel
    {
        public int? DeviceId { get; set; }

        public int EmployeeDeleteOptions { get; set; }

        public List<EmployeeDto> Employees { get; set; }
    }
}
