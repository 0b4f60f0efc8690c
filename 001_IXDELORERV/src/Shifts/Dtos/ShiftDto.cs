using System.ComponentModel.DataAnnotations;
using Abp.AutoMapper;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Read-only view of a shift; the type is exposed as ShiftType instead of its integer value.
    /// </summary>
    [AutoMapFrom(typeof(Shift))]
    public class ShiftDto : EntityDto
    {
        /// <summary>
        /// Shift name. Example: KY or WL etc.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Weekly fund hours required.
        /// </summary>
        public int WeeklyFundHours { get; set; }

        /// <summary>
        /// Auto-calculate and assign attendance statuses, such as late arrival and overtime work to employee shifts.
        /// </summary>
        public bool AutomaticAttendanceStatusAssignment { get; set; }

        /// <summary>
        /// Shift fund type is about determining shift types which are 
        /// defined shift types or sliding shifts or storing the entry-exit records as a whole day continuously.
        /// </summary>
        public ShiftType ShiftType { get; set; }
    }
}
