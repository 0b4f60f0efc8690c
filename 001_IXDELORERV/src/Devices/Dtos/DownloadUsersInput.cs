/*
 * Names the device whose users are downloaded.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class DownloadUsersInput
    {
        public int DeviceId { get; set; }
    }
}
