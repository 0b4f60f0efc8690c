/*
 * One fingerprint template of a device user, as downloaded from or uploaded to devices.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DeviceFingerprintDto
    {
        public int UserNumber { get; set; }
        public string UserName { get; set; }
        public int FingerprintNumber { get; set; }
        public string Template { get; set; }
        public DeviceModel DeviceModel { get; set; }
    }
}
