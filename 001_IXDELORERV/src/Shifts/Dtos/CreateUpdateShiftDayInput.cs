using System;
using System.ComponentModel.DataAnnotations;
using Abp.AutoMapper;
using Abp.Application.Services.Dto;
using Abp.Runtime.Validation;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// Maps to the ShiftDay entity; the shift beginning and ending times are required only for
    /// defined shifts, checked in AddValidationErrors.
    /// </summary>
    [AutoMapTo(typeof(ShiftDay))]
    [AutoMapFrom(typeof(ShiftDayDto))]
    public class CreateUpdateShiftDayInput : EntityDto, ICustomValidate
    {
        /// <summary>
        /// The number of the day in the shift cycle. (1..n)
        /// </summary>
        public int DayNumber { get; set; }
        /// <summary>
        /// Daily work starting time.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        public DateTime? ShiftBeginningTime { get; set; }
        /// <summary>
        /// Daily work ending time.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        public DateTime? ShiftEndingTime { get; set; }
        /// <summary>
        /// When employees can start recording entries.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime? RegistrationStartTime { get; set; }
        /// <summary>
        /// When employees must end recording entries.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime? RegistrationEndTime { get; set; }
        /// <summary>
        /// Late arrivals within minutes to tolerate.
        /// </summary>
        public int? LateArrivalMinuteTolerance { get; set; }
        /// <summary>
        /// Early leaves within minutes to tolerate.
        /// </summary>
        public int? EarlyLeaveMinuteTolerance { get; set; }
        /// <summary>
        /// Is employees allowed to start working earlier 
        /// before the shift beginning time and enter time clearly?
        /// </summary>
        public bool IsOvertimeBeforeShiftBeginningEnabled { get; set; }
        /// <summary>
        /// Time to take the early leaving time as overtime.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        public DateTime? OvertimeBeforeShiftBeginningTime { get; set; }
        /// <summary>
        /// Is employees allowed to stay after the shift ending time?
        /// </summary>
        public bool IsOvertimeAfterShiftEndingEnabled { get; set; }
        /// <summary>
        /// And if so is it recorded as overtime?
        ///Time to take the late leaving time as overtime.
        /// </summary>
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_WrongDateFormat")]
        public DateTime? OvertimeAfterShiftEndingTime { get; set; }
        /// <summary>
        /// Daily fund hours required.
        /// </summary>
        public int? DailyFundHours { get; set; }
        /// <summary>
        /// Shift type defines how work time is recorded, 
        /// should we pay attention to shift times or we just take the entry and exit times.
        /// </summary>
        public int ShiftTypeValue { get; set; }

        public void AddValidationErrors(CustomValidationContext context)
        {
            // Shift type is resolved from its stored integer value before the defined shift rules
            // are applied.
            ShiftType shiftType = ShiftType.FromValue(ShiftTypeValue);
            if (shiftType == ShiftType.Defined
                && !ShiftBeginningTime.HasValue)
            {
                context.Results.Add(new ValidationResult(Localization.SourceFiles.ERV.Validation_RequiredField,
                    new string[] { "ShiftBeginningTime" }));
            }
            if (shiftType == ShiftType.Defined
                && !ShiftEndingTime.HasValue)
            {
                context.Results.Add(new ValidationResult(Localization.SourceFiles.ERV.Validation_RequiredField,
                    new string[] { "ShiftEndingTime" }));
            }
        }
    }
}
