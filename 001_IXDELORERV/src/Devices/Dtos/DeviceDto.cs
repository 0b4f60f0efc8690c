/*
 * Device data returned to clients, mapped from the Device entity; attendance-status mappings are
 * not included and are fetched separately.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapFrom(typeof(Device))]
    public class DeviceDto : EntityDto
    {
        public string Name { get; set; }
        public int Number { get; set; }
        public string IpAddress { get; set; }
        public int Port { get; set; }
        public DeviceModel DeviceModel { get; set; }
    }
}
