/*
 * Picks a highlight CSS class for a working-time value. Future dates and weekends get none; other
 * days are judged by hours worked.
 */
using System;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class ReportBaseViewModel
    {
        public string GetWorkingTimeCssClass(TimeSpan workingTime, DateTime? date)
        {
            if (date != null && (date.Value.Date > DateTime.Now.Date || 
                                 date.Value.DayOfWeek == DayOfWeek.Saturday || 
                                 date.Value.DayOfWeek == DayOfWeek.Sunday))
            {
                return string.Empty;
            }

            // time is in hours
            int time = workingTime.Hours;

            string cssClass = string.Empty;

            // Uses the Hours component of the span. For example, 0h45m gives 0 and "danger", 7h30m
            // gives 7 and "warning", and 8h30m gives an empty class. A null date skips the date
            // checks above.
            if (time == 0)
            {
                cssClass = "danger";
            }
            else if (time < 8)
            {
                cssClass = "warning";
            }

            return cssClass;
        }
    }
}
