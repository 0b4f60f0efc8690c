/*
 * Defines an event type in the AppEvents table, with a number, a name, flags for main events and
 * working-time calculation, and the attendance statuses that open and close it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using IXDELOR.ERV.AttendanceStatuses;

namespace IXDELOR.ERV.Events
{
    [Table("AppEvents")]
    public class Event : Entity
    {
        public const int MaxNameLength = 30;

        public int Number { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Both status ids are non-nullable ints, so every event must reference a beginning and an
        /// ending attendance status.
        /// </summary>
        public int BeginningAttendanceStatusId { get; set; }

        public int EndingAttendanceStatusId { get; set; }

        public bool IsMain { get; set; }

        public bool IsCalculatedInWorkingTime { get; set; }

        public AttendanceStatus BeginningAttendanceStatus { get; set; }

        public AttendanceStatus EndingAttendanceStatus { get; set; }
    }
}
