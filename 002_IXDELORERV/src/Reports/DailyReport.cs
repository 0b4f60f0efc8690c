using IXDELOR.ERV.Employees;
using System;

namespace IXDELOR.ERV.Reports
{
    /// <summary>
    /// Plain class, not an Entity; TotalTime is derived from WorkingTime and OtherTime and has no
    /// setter.
    /// </summary>
    public class DailyReport
    {
        public Employee Employee { get; set; }

        public DateTime Date { get; set; }

        public DateTime? StartOfWork { get; set; }

        public DateTime? EndOfWork { get; set; }

        /// <summary>
        /// Working hours
        /// </summary>
        public TimeSpan WorkingTime { get; set; }

        /// <summary>
        /// Working times of other attendance statuses
        /// </summary>
        public TimeSpan OtherTime { get; set; }

        /// <summary>
        /// Total (all reported time)
        /// </summary>
        public TimeSpan TotalTime => WorkingTime + OtherTime;
    }
}
