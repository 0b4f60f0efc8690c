/*
 * A database entity holding a terminal's capacities, counts and identifying texts, tied to its
 * Device through DeviceId.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// Last information read from a terminal; one row per device.
    /// </summary>
    [Table("AppDeviceInformations")]
    public class DeviceInformation : Entity
    {
        public int DeviceId { get; set; }
        /// <summary>
        /// Capacities and counts are nullable, so an unknown value can be stored apart from zero.
        /// </summary>
        public int? UserCapacity { get; set; }
        public int? UserCount { get; set; }
        public int? RecordCapacity { get; set; }
        public int? RecordCount { get; set; }
        public int? FingerprintCapacity { get; set; }
        public int? FingerprintCount { get; set; }
        public int? FaceCapacity { get; set; }
        public int? FaceCount { get; set; }
        public string SerialNumber { get; set; }
        public string FirmwareVersion { get; set; }
        public string SdkVersion { get; set; }
        public string Model { get; set; }
        /// <summary>
        /// A plain nullable property: the class implements no ABP auditing interface that would set
        /// it.
        /// </summary>
        public DateTime? LastModificationTime { get; set; }

        public Device Device { get; set; }
    }
}
