/*
 * Filter for GetEmployeeEvents: which employees to include, and an inclusive range compared by
 * date only.
 */
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Events.Dtos
{
    public class GetEmployeeEventsInput
    {
        public List<int> EmployeeIds { get; set; }
        public DateTime BeginningDate { get; set; }
        public DateTime EndingDate { get; set; }
    }
}
