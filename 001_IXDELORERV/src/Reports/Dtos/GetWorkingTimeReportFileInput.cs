/*
 * Picks an employee, a date and an output FileType for a working-time report file.
 */
using IXDELOR.ERV.Reports.Generators;
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetWorkingTimeReportFileInput
    {
        public DateTime Date { get; set; }
        public int EmployeeId { get; set; }
        public FileType FileType { get; set; }
    }
}
