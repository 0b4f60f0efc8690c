/*
 * Record data for day details. AutoMapper flattening fills DeviceName and AttendanceStatusName
 * from the record's Device.Name and AttendanceStatus.Name.
 */
using Abp.AutoMapper;
using IXDELOR.ERV.Records;
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    [AutoMapFrom(typeof(Record))]
    public class DayDetailsRecord
    {
        public int Id { get; set; }

        public int EmployeeId { get; set; }

        public string DeviceName { get; set; }

        public string AttendanceStatusName { get; set; }

        public bool IsManual { get; set; }

        public DateTime CreationTime { get; set; }

        public bool IsInvalid { get; set; }
    }
}
