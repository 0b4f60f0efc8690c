/*
 * One attendance-status mapping of a device in create and update requests, mapped to
 * DeviceAttendanceStatus and fillable from its DTO.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapTo(typeof(DeviceAttendanceStatus))]
    [AutoMapFrom(typeof(DeviceAttendanceStatusDto))]
    public class CreateUpdateDeviceAttendanceStatusInput : EntityDto
    {
        public int DeviceId { get; set; }
        public int? AttendanceStatusId { get; set; }
        public int DeviceModelAttendanceStatusId { get; set; }
    }
}
