/*
 * Holds a device id, an integer upload-options value and a list of employee DTOs.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;

namespace IXDELOR.ERV.Web.Models.Employees
{
    public class UploadViewModel
    {
        public int DeviceId { get; set; }

        public int UploadOptions { get; set; }

        public List<EmployeeDto> Employees { get; set; }
    }
}
