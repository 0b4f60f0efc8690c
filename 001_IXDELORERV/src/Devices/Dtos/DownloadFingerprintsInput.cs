/*
 * Names the device whose fingerprint templates are downloaded.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DownloadFingerprintsInput
    {
        public int DeviceId { get; set; }
    }
}
