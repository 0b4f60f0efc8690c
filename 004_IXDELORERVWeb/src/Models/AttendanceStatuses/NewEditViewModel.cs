/*
 * Carries one attendance status's form input and whether the form edits an existing record.
 */
using IXDELOR.ERV.AttendanceStatuses.Dtos;

namespace IXDELOR.ERV.Web.Models.AttendanceStatuses
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateAttendanceStatusInput AttendanceStatus { get; set; }
    }
}
