/*
 * Target device plus the fingerprint templates to send to it.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class UploadFingerprintsInput
    {
        public int DeviceId { get; set; }
        public List<DeviceFingerprintDto> Fingerprints { get; set; }
    }
}
