using System.Collections.Generic;
using Abp.AutoMapper;
using Abp.Application.Services.Dto;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Shift ids are listed as a sequence, unlike the input, which uses a list.
    /// </summary>
    public class ShiftGroupDto : EntityDto
    {
        /// <summary>
        /// Shift group name. Example: KY or WL etc.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Used in shift group creation
        /// </summary>
        public IEnumerable<int> ShiftIds { get; set; }
    }
}
