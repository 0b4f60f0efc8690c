/*
 * Names the device whose attendance records are downloaded.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DownloadDeviceRecordsInput
    {
        public int DeviceId { get; set; }
    }
}
