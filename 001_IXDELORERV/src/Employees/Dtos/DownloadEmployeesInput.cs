/*
 * Names a device and an option code for downloading employees.
 */
namespace IXDELOR.ERV.Employees.Dtos
{
    public class DownloadEmployeesInput
    {
        public int DeviceId { get; set; }

        public int EmployeeDownloadOptions { get; set; }
    }
}
