/*
 * Read model of an event, as GetEvents and GetEvent return it.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Events.Dtos
{
    [AutoMapFrom(typeof(Event))]
    public class EventDto : EntityDto
    {
        public string Name { get; set; }
        public int BeginningAttendanceStatusId { get; set; }
        /// <summary>
        /// GetEvents fills both status names after mapping, and a name stays null when no
        /// attendance status has that Id.
        /// </summary>
        public string BeginningAttendanceStatusName { get; set; }
        public int EndingAttendanceStatusId { get; set; }
        public string EndingAttendanceStatusName { get; set; }
        public bool IsMain { get; set; }
        public bool IsCalculatedInWorkingTime { get; set; }
    }
}
