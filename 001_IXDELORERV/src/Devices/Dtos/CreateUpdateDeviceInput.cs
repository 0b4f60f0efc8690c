/*
 * Carries the fields for creating or editing a device, with data-annotation rules whose messages
 * come from the ERV resource file, plus its attendance-status mappings.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Devices.Dtos
{
    [AutoMapTo(typeof(Device))]
    [AutoMapFrom(typeof(DeviceDto))]
    public class CreateUpdateDeviceInput : EntityDto
    {
        /// <summary>
        /// Range is 1 to 999; uniqueness among devices is checked by the service, not here.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [Range(1, 999, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MinMaxNumber")]
        public int Number { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(50, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }

        /// <summary>
        /// Matches exactly four dot-separated groups of one to three digits, with nothing before or
        /// after.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [RegularExpression(@"^(?:[0-9]{1,3}\.){3}[0-9]{1,3}$", ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_IPAddress")]
        public string IpAddress { get; set; }

        /// <summary>
        /// Range covers every port number from 1 up to 65535.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [Range(1, 65535, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MinMaxNumber")]
        public int Port { get; set; }

        /// <summary>
        /// On update the service replaces this with the stored model, so only create uses it.
        /// </summary>
        public DeviceModel DeviceModel { get; set; }

        /// <summary>
        /// The service drops entries with a zero in either id before saving.
        /// </summary>
        public List<CreateUpdateDeviceAttendanceStatusInput> DeviceStatuses { get; set; }
    }
}
