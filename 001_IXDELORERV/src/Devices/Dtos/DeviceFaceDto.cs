/*
 * One face template of a device user, moved to and from devices.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DeviceFaceDto
    {
        public int UserNumber { get; set; }
        public string UserName { get; set; }
        public int FaceNumber { get; set; }
        public string Template { get; set; }
        public DeviceModel DeviceModel { get; set; }
    }
}
