using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// An in/out mode of a device model (Number as the terminal reports it), with the number of the
    /// attendance status it maps to by default.
    /// </summary>
    [Table("AppDeviceModelAttendanceStatuses")]
    public class DeviceModelAttendanceStatus : Entity
    {
        public int Number { get; set; }

        public int? DefaultAttendanceStatusNumber { get; set; }

        public string Name { get; set; }

        public DeviceModel DeviceModel { get; set; }
    }
}
