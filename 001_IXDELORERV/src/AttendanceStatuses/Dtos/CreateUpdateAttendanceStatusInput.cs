/*
 * Accepts the name for creating or updating a status. The name is required and may be at most 30
 * characters, with errors taken from the ERV resources. It has no number field, so the number
 * never comes from this input.
 */
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.AttendanceStatuses.Dtos
{
    [AutoMapFrom(typeof(AttendanceStatus))]
    [AutoMapTo(typeof(AttendanceStatus))]
    public class CreateUpdateAttendanceStatusInput : EntityDto
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(30, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }
    }
}
