/*
 * Read-only view of a device's attendance-status mapping, filled from the DeviceAttendanceStatus
 * entity by AutoMapper.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapFrom(typeof(DeviceAttendanceStatus))]
    public class DeviceAttendanceStatusDto : EntityDto
    {
        public int DeviceId { get; set; }
        public int AttendanceStatusId { get; set; }
        public int DeviceModelAttendanceStatusId { get; set; }
    }
}
