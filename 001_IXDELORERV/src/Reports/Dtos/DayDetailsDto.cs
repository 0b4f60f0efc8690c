/*
 * One employee's day: the shift calculation and shift name, events, and the day's records as
 * DayDetailsRecord rows.
 */
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class DayDetailsDto
    {
        public DateTime Date { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeNameAndSurname { get; set; }
        public ShiftCalculation ShiftCalculation { get; set; }
        public string ShiftName { get; set; }
        public List<EmployeeEventDto> Events { get; set; }
        public List<DayDetailsRecord> Records { get; set; }
    }
}
