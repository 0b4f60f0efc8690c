/*
 * One attendance record read from a device: user number, sign-in method, status and time.
 */
using System;

namespace IXDELOR.ERV.Devices.Dtos
{
    public class DeviceRecordDto
    {
        public int UserNumber { get; set; }
        public int SignInMethod { get; set; }
        public int AttendanceStatus { get; set; }
        public int WorkingPassword { get; set; }
        public DateTime Date { get; set; }
    }
}
