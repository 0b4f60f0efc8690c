/*
 * Turns raw attendance records into EmployeeEvent results for a date range. Process filters each
 * employee's records to the range, sorts them by time and splits them by calendar day. It then
 * runs PairRecords once for each configured event on that day's list, and Create builds each
 * result and computes its duration. Pairing restarts every day, so no event spans midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Records;

namespace IXDELOR.ERV.Events
{
    /// <summary>
    /// Pairs each employee's records into events, day by day: a record with an event's beginning
    /// status opens it and the next record with its ending status closes it. An opening without a
    /// closing, or a closing without an opening, gives an incomplete event with no time.
    /// </summary>
    public class EmployeeEventProcessor
    {
        /// <summary>
        /// The event definitions given at construction. Each one is paired on its own, so a record
        /// whose status matches several events can take part in each of them.
        /// </summary>
        private readonly List<Event> _events;

        public EmployeeEventProcessor(List<Event> events)
        {
            _events = events;
        }

        public List<EmployeeEvent> Process(List<Employee> employees, List<Record> records, DateTime beginningDate, DateTime endingDate)
        {
            var employeeEvents = new List<EmployeeEvent>();

            foreach (var employee in employees)
            {
                // Comparing .Date on both sides makes whole days inclusive: with endingDate 31 Jan
                // 08:00, a record at 31 Jan 17:00 still counts. GroupBy keeps the sorted order
                // inside each day, and the pairing depends on it.
                var days = records
                    .Where(r => r.EmployeeId == employee.Id &&
                                r.CreationTime.Date >= beginningDate.Date &&
                                r.CreationTime.Date <= endingDate.Date)
                    .OrderBy(r => r.CreationTime)
                    .GroupBy(r => r.CreationTime.Date);

                foreach (var day in days)
                {
                    // The results are ordered by employee, then by day, then by the event's
                    // position in the list.
                    foreach (var @event in _events)
                    {
                        employeeEvents.AddRange(PairRecords(employee, @event, day.Key, day.ToList()));
                    }
                }
            }

            return employeeEvents;
        }

        private static IEnumerable<EmployeeEvent> PairRecords(Employee employee, Event @event, DateTime date, List<Record> dayRecords)
        {
            Record beginningRecord = null;

            foreach (var record in dayRecords)
            {
                // The ending test comes first. When an event uses one status for both beginning
                // and ending, records therefore alternate between opening and closing.
                if (beginningRecord != null && record.AttendanceStatusId == @event.EndingAttendanceStatusId)
                {
                    yield return Create(employee, @event, date, beginningRecord, record);
                    beginningRecord = null;
                }
                else if (record.AttendanceStatusId == @event.BeginningAttendanceStatusId)
                {
                    // A second beginning before any ending emits the first one as incomplete. For
                    // example, begin 08:00, begin 09:00, end 17:00 gives one incomplete event from
                    // 08:00 and one completed event from 09:00 to 17:00 lasting 8 h.
                    if (beginningRecord != null)
                    {
                        yield return Create(employee, @event, date, beginningRecord, null);
                    }

                    beginningRecord = record;
                }
                else if (record.AttendanceStatusId == @event.EndingAttendanceStatusId)
                {
                    // An ending with nothing open yields an event that has only its EndingRecord
                    // set.
                    yield return Create(employee, @event, date, null, record);
                }
            }

            // A beginning still open after the day's last record is emitted as incomplete; it is
            // not carried into the next day.
            if (beginningRecord != null)
            {
                yield return Create(employee, @event, date, beginningRecord, null);
            }
        }

        private static EmployeeEvent Create(Employee employee, Event @event, DateTime date, Record beginningRecord, Record endingRecord)
        {
            // Incomplete events get TimeSpan.Zero, so a sum of TotalTime counts only completed
            // pairs.
            var isCompleted = beginningRecord != null && endingRecord != null;

            return new EmployeeEvent
            {
                Employee = employee,
                Event = @event,
                BeginningRecord = beginningRecord,
                EndingRecord = endingRecord,
                Date = date,
                TotalTime = isCompleted ? endingRecord.CreationTime - beginningRecord.CreationTime : TimeSpan.Zero,
                IsCompleted = isCompleted
            };
        }
    }
}
