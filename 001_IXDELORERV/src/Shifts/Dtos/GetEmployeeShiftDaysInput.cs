using System;
using System.Collections.Generic;
using IXDELOR.ERV.Events.Dtos;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Date range and employee filter for loading shift days, optionally with the events to be
    /// matched to them.
    /// </summary>
    public class GetEmployeeShiftDaysInput
    {
        /// <summary>
        /// Beginning date of time period.
        /// </summary>
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// Ending date of time period.
        /// </summary>
        public DateTime EndingDate { get; set; }

        /// <summary>
        /// Used for get employee shifts by specific ids
        /// </summary>
        public List<int> EmployeeIds { get; set; }

        /// <summary>
        /// Used to get employee shifts with their employee events.
        /// </summary>
        public List<EmployeeEventDto> EmployeeEvents { get; set; }
    }
}
