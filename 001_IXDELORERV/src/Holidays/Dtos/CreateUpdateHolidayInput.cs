/*
 * Validates holiday form input, mapping from HolidayDto to fill the edit form and to Holiday for
 * saving. Name is required and capped by Holiday.MaxNameLength.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Holidays.Dtos
{
    /// <summary>
    /// Shared by Create and Update; Update takes the id from the route.
    /// </summary>
    [AutoMapFrom(typeof(HolidayDto))]
    [AutoMapTo(typeof(Holiday))]
    public class CreateUpdateHolidayInput : EntityDto
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(Holiday.MaxNameLength, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }

        /// <summary>
        /// Date is nullable only so that Required can reject a missing value; a non-nullable
        /// DateTime would default to its minimum and always pass.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime? Date { get; set; }
    }
}
