/*
 * One row of the employee-event report built by EventAppService.GetEmployeeEvents, flattening the
 * employee, the event and its two bounding records into plain values.
 */
using System;

namespace IXDELOR.ERV.Events.Dtos
{
    public class EmployeeEventDto
    {
        public int EmployeeId { get; set; }
        public int EmployeeNumber { get; set; }
        public string EmployeeNameAndSurname { get; set; }

        public int EventId { get; set; }
        public string EventName { get; set; }
        public bool EventIsCalculatedInWorkingTime { get; set; }

        /// <summary>
        /// Null when the processed event has no beginning or ending record.
        /// </summary>
        public DateTime? BeginningRecordTime { get; set; }
        public DateTime? EndingRecordTime { get; set; }

        public DateTime Date { get; set; }
        public TimeSpan TotalTime { get; set; }
        public bool IsCompleted { get; set; }
    }
}
