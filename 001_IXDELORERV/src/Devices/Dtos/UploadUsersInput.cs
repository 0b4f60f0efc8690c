/*
 * Target device plus the users to write to it.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class UploadUsersInput
    {
        public int DeviceId { get; set; }
        public List<DeviceUserDto> Users { get; set; }
    }
}
