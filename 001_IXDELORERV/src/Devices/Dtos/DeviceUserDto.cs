/*
 * A user as held on a device, used for both download and upload.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DeviceUserDto
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string Password { get; set; }
        public string CardNumber { get; set; }
        public bool IsDeviceAdministrator { get; set; }
    }
}
