/*
 * Holds a device id and an integer download-options value.
 */
namespace IXDELOR.ERV.Web.Models.Employees
{
    public class DownloadViewModel
    {
        public int DeviceId { get; set; }

        public int DownloadOptions { get; set; }
    }
}
