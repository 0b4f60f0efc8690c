/*
 * Target device plus the face templates to send to it.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class UploadFacesInput
    {
        public int DeviceId { get; set; }
        public List<DeviceFaceDto> Faces { get; set; }
    }
}
