/*
 * Names a device, an upload option code and the employees to upload.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Employees.Dtos
{
    public class UploadEmployeesInput
    {
        public int DeviceId { get; set; }

        public int EmployeeUploadOptions { get; set; }

        public List<int> EmployeeIds { get; set; }
    }
}
