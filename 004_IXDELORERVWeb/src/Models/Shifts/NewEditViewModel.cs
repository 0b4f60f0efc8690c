/*
 * Backs a shift create-or-edit form. It holds a shift input, one shift-day input and seven weekday
 * checkboxes, which the constructor builds with localized day names. ResolvePartialView and
 * ResolveShiftTypePicture build file paths from the shift type's Name, so Shift must be set before
 * they are called. SetDefaults replaces Shift and ShiftDay with a standard day-shift template and
 * ticks Monday through Friday in the existing checkbox list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Web.Models.Shifts
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateShiftInput Shift { get; set; }

        public CreateUpdateShiftDayInput ShiftDay { get; set; }

        public List<ShiftDayCheckboxItem> ShiftDayCheckboxItems { get; set; }

        public NewEditViewModel()
        {
            // Day names come from CultureInfo.CurrentCulture at the moment of construction, so the
            // labels follow whatever culture is current then.
            var dayNamesProvider = CultureInfo.CurrentCulture.DateTimeFormat;
            // Items run from Monday to Sunday, but DayNumber follows DayOfWeek numbering, where
            // Sunday is 0 and Monday is 1. For Sunday, list position and DayNumber therefore
            // differ: it is last in the list with number 0.
            this.ShiftDayCheckboxItems = new List<ShiftDayCheckboxItem>
                                         {
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 1,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Monday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 2,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Tuesday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 3,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Wednesday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 4,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Thursday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 5,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Friday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 6,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Saturday)
                                             },
                                             new ShiftDayCheckboxItem
                                             {
                                                 DayNumber = 0,
                                                 DayName = dayNamesProvider.GetDayName(DayOfWeek.Sunday)
                                             },
                                         };
        }

        public string ResolvePartialView()
        {
            // ShiftType.FromValue turns the stored value into a type, and that type's Name forms
            // the partial file name as is. Throws if Shift is null.
            var shiftType = ShiftType.FromValue(Shift.ShiftTypeValue);

            string partialViewLocation = $"~/Views/ShiftDays/_{shiftType.Name}.cshtml";

            return partialViewLocation;
        }

        public string ResolveShiftTypePicture()
        {
            var shiftType = ShiftType.FromValue(Shift.ShiftTypeValue);

            // The Name is lower-cased here, unlike in the partial view path, which keeps its case.
            string picture = $"/images/{shiftType.Name.ToLower()}_shift.png";

            return picture;
        }

        /// <summary>
        /// Any Shift and ShiftDay already present are discarded. Days are only ever set to checked,
        /// never cleared, so Saturday and Sunday keep their current state, which is unchecked right
        /// after the constructor.
        /// </summary>
        public void SetDefaults()
        {
            Shift = new CreateUpdateShiftInput
                    {
                        ShiftTypeValue = ShiftType.Defined.Value,
                        WeeklyFundHours = 40
                    };

            // Now is read once so all six times share one date, even if the clock passes midnight
            // during this block. Only their time of day differs: shift 08:00 to 16:00,
            // registration 06:00 to 18:00, overtime before 07:00 and after 17:00.
            var currentTime = DateTime.Now;
            ShiftDay = new CreateUpdateShiftDayInput
                       {
                           ShiftBeginningTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 8, 0, 0),
                           ShiftEndingTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 16, 0, 0),
                           RegistrationStartTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 6, 0, 0),
                           RegistrationEndTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 18, 0, 0),
                           OvertimeBeforeShiftBeginningTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 7, 0, 0),
                           OvertimeAfterShiftEndingTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day, 17, 0, 0),
                           EarlyLeaveMinuteTolerance = 15,
                           LateArrivalMinuteTolerance = 15
                       };

            int[] workingDays = {1, 2, 3, 4, 5}; // Monday-Friday

            foreach (var dayCheckbox in ShiftDayCheckboxItems)
            {
                // Matches on DayNumber, not list position, so 1 through 5 select Monday through
                // Friday under DayOfWeek numbering.
                if (workingDays.Any(d => d == dayCheckbox.DayNumber))
                {
                    dayCheckbox.IsChecked = true;
                }
            }
        }
    }

    public class ShiftDayCheckboxItem
    {
        public bool IsChecked { get; set; }
        public int DayNumber { get; set; }
        public string DayName { get; set; }
    }
}
