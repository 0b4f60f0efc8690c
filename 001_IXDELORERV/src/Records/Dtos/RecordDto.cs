/*
 * Read model of one record. GetRecord fills it from a Record, and it can be mapped into
 * CreateUpdateRecordInput.
 */
using Abp.AutoMapper;
using System;

namespace IXDELOR.ERV.Records.Dtos
{
    [AutoMapFrom(typeof(Record))]
    public class RecordDto
    {
        public int? DeviceId { get; set; }
        public int EmployeeId { get; set; }
        public int AttendanceStatusId { get; set; }
        public bool IsManual { get; set; }
        public DateTime CreationTime { get; set; }
    }
}
