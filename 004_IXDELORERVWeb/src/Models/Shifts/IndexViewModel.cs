/*
 * Wraps a list of shift DTOs. The list is set by the constructor and can still be replaced through
 * the public setter.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Web.Models.Shifts
{
    public class IndexViewModel
    {
        public List<ShiftDto> Shifts { get; set; }

        public IndexViewModel(List<ShiftDto> shifts)
        {
            this.Shifts = shifts;
        }
    }
}
