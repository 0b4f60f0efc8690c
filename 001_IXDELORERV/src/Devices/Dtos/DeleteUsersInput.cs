/*
 * Names a device and the user numbers to remove from it.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class DeleteUsersInput
    {
        public int DeviceId { get; set; }
        public List<int> UserNumbers { get; set; }
    }
}
