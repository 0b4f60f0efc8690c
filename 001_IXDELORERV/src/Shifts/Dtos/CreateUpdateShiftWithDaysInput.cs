using System.Collections.Generic;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Carries one shift and one day template together with the day numbers it applies to.
    /// </summary>
    public class CreateUpdateShiftWithDaysInput
    {
        /// <summary>
        /// General shift information.
        /// </summary>
        public CreateUpdateShiftInput CreateUpdateShiftInput { get; set; }

        /// <summary>
        /// Shift day information.
        /// </summary>
        public CreateUpdateShiftDayInput CreateUpdateShiftDayInput { get; set; }

        /// <summary>
        /// Needed for shift doctor functionality
        /// </summary>
        public List<int> ShiftDayNumbers { get; set; }

    }
}
