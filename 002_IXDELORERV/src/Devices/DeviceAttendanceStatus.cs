using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using IXDELOR.ERV.AttendanceStatuses;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// Maps one in/out mode of a device to an attendance status.
    /// </summary>
    [Table("AppDeviceAttendanceStatuses")]
    public class DeviceAttendanceStatus : Entity
    {
        public int DeviceId { get; set; }

        public int AttendanceStatusId { get; set; }

        public int DeviceModelAttendanceStatusId { get; set; }

        public Device Device { get; set; }

        public AttendanceStatus AttendanceStatus { get; set; }

        public DeviceModelAttendanceStatus DeviceModelAttendanceStatus { get; set; }
    }
}
