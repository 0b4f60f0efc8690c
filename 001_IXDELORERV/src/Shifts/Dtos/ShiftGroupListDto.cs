using Abp.AutoMapper;
using Abp.Application.Services.Dto;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Shifts are given as one display string, not as ids.
    /// </summary>
    public class ShiftGroupListDto : EntityDto
    {
        ///Information

        /// <summary>
        /// Shift group name. Example: KY or WL etc.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Shifts in this group. Example: A,B,C...
        /// </summary>
        public string Shifts { get; set; }
    }
}
