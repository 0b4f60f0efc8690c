/*
 * Carries the attendance status list that an index view displays.
 */
using System.Collections.Generic;
using IXDELOR.ERV.AttendanceStatuses.Dtos;

namespace IXDELOR.ERV.Web.Models.AttendanceStatuses
{
    public class IndexViewModel
    {
        public List<AttendanceStatusDto> AttendanceStatuses { get; set; }
    }
}
