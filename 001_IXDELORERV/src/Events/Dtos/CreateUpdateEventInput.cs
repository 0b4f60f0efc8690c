/*
 * Carries the fields a client sends to create or update an event, with validation attributes that
 * report localized messages. EventAppService maps it to an Event entity for Create and Update, and
 * the Id inherited from EntityDto picks which stored event Update replaces.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Events.Dtos
{
    using ERV = IXDELOR.ERV.Localization.SourceFiles.ERV;

    /// <summary>
    /// The mapping to Event is what Create and Update rely on, and the mapping from EventDto lets
    /// an existing EventDto be turned back into this input.
    /// </summary>
    [AutoMapTo(typeof(Event))]
    [AutoMapFrom(typeof(EventDto))]
    public class CreateUpdateEventInput : EntityDto
    {
        /// <summary>
        /// Duplicate names are not caught here; EventAppService.Validate refuses them before
        /// saving.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_RequiredField))]
        [MaxLength(30, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_MaxString))]
        public string Name { get; set; }

        /// <summary>
        /// Required on a non-nullable int never fails, since a missing value arrives as 0; the
        /// range refuses that 0.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_RequiredField))]
        [Range(1, int.MaxValue, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_RequiredField))]
        public int BeginningAttendanceStatusId { get; set; }

        /// <summary>
        /// Same rule as the beginning status: the range turns a missing value, which arrives as 0,
        /// into a required-field error.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_RequiredField))]
        [Range(1, int.MaxValue, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = nameof(Localization.SourceFiles.ERV.Validation_RequiredField))]
        public int EndingAttendanceStatusId { get; set; }

        public bool IsMain { get; set; }

        public bool IsCalculatedInWorkingTime { get; set; }
    }
}
