/*
 * Builds one checkbox item per shift, checked when the group's ShiftIds contains that shift, and
 * reads the checked ids back out. The two-argument constructor fills ShiftGroupCheckboxItems. The
 * parameterless one leaves it null, so GetSelectedShiftIds throws unless the list is set some
 * other way.
 */
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Web.Models.ShiftGroups
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateShiftGroupInput ShiftGroup { get; set; }

        public List<ShiftGroupCheckboxItem> ShiftGroupCheckboxItems { get; set; }

        public NewEditViewModel() { }

        public NewEditViewModel(CreateUpdateShiftGroupInput shiftGroup, List<ShiftDto> shifts)
        {
            this.ShiftGroup = shiftGroup;
            this.ShiftGroupCheckboxItems = new List<ShiftGroupCheckboxItem>();
            foreach (var shift in shifts)
            {
                // A null ShiftIds makes ?.Any yield null, which is not == true, so the box stays
                // unchecked. For example, ShiftIds {2, 5} with shifts 1, 2 and 3 gives items (1,
                // off), (2, on), (3, off). A shift listed twice gets two items.
                this.ShiftGroupCheckboxItems.Add(
                    new ShiftGroupCheckboxItem
                    {
                        IsChecked = shiftGroup.ShiftIds?.Any(s => s == shift.Id) == true,
                        ShiftId = shift.Id
                    });
            }
        }

        public string ResolveShiftName(int shiftId, List<ShiftDto> shifts)
        {
            // Returns null when no shift has the id.
            return shifts.FirstOrDefault(s => s.Id == shiftId)?.Name;
        }

        /// <summary>
        /// With the items above this returns [2]; the order follows the items.
        /// </summary>
        public List<int> GetSelectedShiftIds()
        {
            return ShiftGroupCheckboxItems
                .Where(s => s.IsChecked)
                .Select(s => s.ShiftId)
                .ToList();
        }
    }

    public class ShiftGroupCheckboxItem
    {
        public bool IsChecked { get; set; }
        public int ShiftId { get; set; }
    }
}
