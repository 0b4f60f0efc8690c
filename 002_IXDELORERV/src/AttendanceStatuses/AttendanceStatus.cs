using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.AttendanceStatuses
{
    /// <summary>
    /// Kind of a punch (arrival, departure, break...). Records fall back to Id 1 when a terminal
    /// mode has no mapping.
    /// </summary>
    [Table("AppAttendanceStatuses")]
    public class AttendanceStatus : Entity
    {
        public const int MaxNameLength = 30;

        public int Number { get; set; }

        public string Name { get; set; }
    }
}
