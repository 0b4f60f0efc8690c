/*
 * Wraps one shift-day input, with no logic of its own.
 */
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Web.Models.ShiftDays
{
    public class NewEditViewModel
    {
        public CreateUpdateShiftDayInput ShiftDay { get; set; }
    }
}
