/*
 * Pairs an employee with an event, the records that begin and end it, its date, its total time and
 * a completion flag.
 */
using System;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Records;

namespace IXDELOR.ERV.Events
{
    public class EmployeeEvent
    {
        public Employee Employee { get; set; }

        public Event Event { get; set; }

        public Record BeginningRecord { get; set; }

        public Record EndingRecord { get; set; }

        public DateTime Date { get; set; }

        public TimeSpan TotalTime { get; set; }

        public bool IsCompleted { get; set; }
    }
}
