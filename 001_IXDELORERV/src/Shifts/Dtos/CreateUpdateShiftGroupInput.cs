/*
 * Carries a shift group's name and the ids of its member shifts for create and update calls. The
 * name is checked by its Required attribute and the shift list by AddValidationErrors, and both
 * report through the ERV localized messages.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Abp.AutoMapper;
using Abp.Application.Services.Dto;
using Abp.Runtime.Validation;
using IXDELOR.ERV.Localization.SourceFiles;
namespace IXDELOR.ERV.Shifts.Dtos
{
    [AutoMapFrom(typeof(ShiftGroupDto))]
    public class CreateUpdateShiftGroupInput : EntityDto, ICustomValidate
    {
        ///Information

        /// <summary>
        /// Shift group name. Required! Example: KY or WL etc.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
           ErrorMessageResourceName = "Validation_RequiredField")]
        public string Name { get; set; }

        /// <summary>
        /// Used in shift group creation.
        /// </summary>
        public List<int> ShiftIds { get; set; }

        public void AddValidationErrors(CustomValidationContext context)
        {
            // A null list and an empty list are treated alike: both add the same error, keyed to
            // ShiftIds.
            if (ShiftIds == null || ShiftIds.Count == 0)
            {
                context.Results.Add(new ValidationResult(Localization.SourceFiles.ERV.ShiftGroup_Validation_ShiftsRequired, new string[] { "ShiftIds" }));
            }
        }
    }
}
