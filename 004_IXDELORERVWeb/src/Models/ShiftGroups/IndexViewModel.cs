/*
 * Holds a list of shift group list DTOs.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Web.Models.ShiftGroups
{
    public class IndexViewModel
    {
        public List<ShiftGroupListDto> ShiftGroups { get; set; }
    }
}
