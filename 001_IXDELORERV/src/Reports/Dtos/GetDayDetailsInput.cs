/*
 * Picks one employee and one day for a day-details request.
 */
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetDayDetailsInput
    {
        public DateTime Date { get; set; }
        public int EmployeeId { get; set; }
    }
}
