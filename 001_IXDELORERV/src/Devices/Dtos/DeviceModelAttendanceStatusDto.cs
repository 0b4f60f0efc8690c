/*
 * An attendance status defined for a device model, mapped from DeviceModelAttendanceStatus; its
 * default status number may be null.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapFrom(typeof(DeviceModelAttendanceStatus))]
    public class DeviceModelAttendanceStatusDto : EntityDto
    {
        public int Number { get; set; }
        public int? DefaultAttendanceStatusNumber { get; set; }
        public string Name { get; set; }
        public DeviceModel DeviceModel { get; set; }
    }
}
