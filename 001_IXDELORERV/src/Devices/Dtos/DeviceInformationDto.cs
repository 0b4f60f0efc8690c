/*
 * Capacities, counts and identity strings reported by a device, mapped both ways with the
 * DeviceInformation entity so that synchronized data can be stored and read back.
 */
using System;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapFrom(typeof(DeviceInformation))]
    [AutoMapTo(typeof(DeviceInformation))]
    public class DeviceInformationDto : EntityDto
    {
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
        /// SynchronizeDeviceInformation sets this to local server time on each sync.
        /// </summary>
        public DateTime? LastModificationTime { get; set; }
    }
}
