/*
 * Returns a status's number, name and read-only flag, mapped from the entity and onto the
 * create/update input.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.AttendanceStatuses.Dtos
{
    [AutoMapFrom(typeof(AttendanceStatus))]
    [AutoMapTo(typeof(CreateUpdateAttendanceStatusInput))]
    public class AttendanceStatusDto : EntityDto
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public bool IsReadOnly { get; set; }
    }
}
