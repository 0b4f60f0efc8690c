/*
 * One row of the record search grid. The SearchRecords projection fills it, and the attendance
 * status name is replaced by a localized text when one exists.
 */
using System;

namespace IXDELOR.ERV.Records.Dtos
{
    public class SearchRecordsDto
    {
        public int RecordId { get; set; }
        public string DeviceName { get; set; }
        public int EmployeeNumber { get; set; }
        public string EmployeeName { get; set; }
        public DateTime RecordDate { get; set; }
        public string AttendanceStatusName { get; set; }
        public string SignInMethodName { get; set; }
        public bool IsManual { get; set; }
    }
}
