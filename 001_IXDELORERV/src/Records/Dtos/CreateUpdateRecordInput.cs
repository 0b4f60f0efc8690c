/*
 * Input for creating or editing one attendance record. Create and Update in RecordAppService map
 * it onto a Record. The inherited Id picks the stored record that Update loads. A null
 * CreationTime fails the Required check, so every record written through it has a timestamp.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

using System;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Records.Dtos
{
    [AutoMapTo(typeof(Record))]
    [AutoMapFrom(typeof(RecordDto))]
    public class CreateUpdateRecordInput : EntityDto
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public int EmployeeId { get; set; }

        public int? DeviceId { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public int AttendanceStatusId { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime? CreationTime { get; set; }
    }
}
