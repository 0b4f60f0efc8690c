using System.ComponentModel.DataAnnotations;
using Abp.AutoMapper;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Localization.SourceFiles;
using Abp.Runtime.Validation;
namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Maps to the Shift entity; the shift type is sent as its integer value.
    /// </summary>
    [AutoMapTo(typeof(Shift))]
    [AutoMapFrom(typeof(ShiftDto))]
    public class CreateUpdateShiftInput : EntityDto
    {
        ///Information

        /// <summary>
        /// Shift fund type is about determining shift types which are 
        /// defined shift types or sliding shifts or storing the entry-exit records as a whole day continuously.
        /// </summary>
        public int ShiftTypeValue { get; set; }

        /// <summary>
        /// Shift name. Example: KY or WL etc.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(30, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }

        /// <summary>
        /// Weekly fund hours required.
        /// </summary>
        public int? WeeklyFundHours { get; set; }




    }
}
