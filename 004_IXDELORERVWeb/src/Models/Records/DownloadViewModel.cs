/*
 * Holds only a device id, with no logic of its own.
 */
namespace IXDELOR.ERV.Web.Models.Records
{
    public class DownloadViewModel
    {
        public int DeviceId { get; set; }
    }
}
