/*
 * Names the device whose face templates are downloaded.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DownloadFacesInput
    {
        public int DeviceId { get; set; }
    }
}
