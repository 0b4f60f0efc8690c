using System;
using System.Collections.Generic;
using IXDELOR.ERV.Events.Dtos;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Date range and employee filter for computing attendance, with the events to calculate from.
    /// </summary>
    public class GetShiftCalculationsInput
    {
        /// <summary>
        /// Used for filter by specific employees.
        /// </summary>
        public List<int> EmployeeIds { get; set; }

        /// <summary>
        /// Used for filter by spesific beginning date. 
        /// </summary>
        public DateTime BeginningDate { get; set; }

        /// <summary>
        /// Used for filter by spesific ending date.
        /// </summary>
        public DateTime EndingDate { get; set; }

        /// <summary>
        /// Used to get shift calculations with their employee events
        /// </summary>
        public List<EmployeeEventDto> EmployeeEvents { get; set; }
    }
}
