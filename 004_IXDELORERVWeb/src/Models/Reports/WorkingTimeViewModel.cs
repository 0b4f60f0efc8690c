/*
 * Holds a working-time report along with its filter and auto-fill inputs. It formats ticks and
 * dates for display, showing a dash or a blank where a zero or default value stands for no data.
 */
using System;
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Reports.Dtos;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class WorkingTimeViewModel
    {
        public DateTime? Date { get; set; }

        public int? EmployeeId { get; set; }

        public GetWorkingTimeReportsOutput WorkingTimeReport { get; set; }

        public AutoFillWorkingTimeInput AutoFill { get; set; }

        public UndoAutoFilledWorkingTimeInput AutoFillUndo { get; set; }

        /// <summary>
        /// Zero ticks give "-". Any other value is passed to the ToHourMinString extension.
        /// </summary>
        public string TimeDisplay(long ticks)
        {
            var timeSpan = TimeSpan.FromTicks(ticks);

            if (timeSpan.Ticks == 0) return "-"; // consider zero as no information

            return timeSpan.ToHourMinString();
        }

        /// <summary>
        /// Follows the same zero rule as TimeDisplay but uses the total-hours formatter, so spans
        /// over a day are shown differently.
        /// </summary>
        public string TotalTimeDisplay(long ticks)
        {
            var timeSpan = TimeSpan.FromTicks(ticks);

            if (timeSpan.Ticks == 0) return "-"; // consider zero as no information

            return timeSpan.ToTotalHourMinString();
        }

        /// <summary>
        /// Year 1 matches default(DateTime), so an unset date shows blank. Other dates use the
        /// current culture's short date format.
        /// </summary>
        public string AutoFillDateDisplay(DateTime date)
        {
            if (date.Year == 1)
            {
                return string.Empty;
            }

            return date.ToShortDateString();
        }

        /// <summary>
        /// Blank when the time of day is exactly midnight, so a real entry at 00:00 also shows
        /// blank.
        /// </summary>
        public string AutoFillTimeDisplay(DateTime date)
        {
            if (date.TimeOfDay.Ticks == 0)
            {
                return string.Empty;
            }

            return date.ToShortTimeString();
        }
    }
}
