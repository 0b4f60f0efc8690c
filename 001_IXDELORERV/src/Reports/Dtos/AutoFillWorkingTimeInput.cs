/*
 * Input carrying employee and department selections, a date range, and start and end times.
 * Through ICustomValidate it adds a localized error, naming both list fields, when no selection
 * list is given.
 */
using Abp.Runtime.Validation;
using IXDELOR.ERV.Localization.SourceFiles;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;


namespace IXDELOR.ERV.Reports.Dtos
{
    public class AutoFillWorkingTimeInput : ICustomValidate
    {
        public List<int> EmployeeIds { get; set; }
        public List<int> DepartmentIds { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime BeginnningDate { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime EndingDate { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime StartOfWork { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime EndOfWork { get; set; }

        /// <summary>
        /// Fails only when both lists are null. An empty list counts as given and passes, so
        /// EmployeeIds set to an empty list with DepartmentIds null adds no error.
        /// </summary>
        public void AddValidationErrors(CustomValidationContext context)
        {
            if(EmployeeIds == null && DepartmentIds == null)
            {
                context.Results.Add(new ValidationResult(Localization.SourceFiles.ERV.WorkingTimeReport_Validation_RequiredEmployeeOrDepartment, new[] { "EmployeeIds", "DepartmentIds" }));
            }
        }
    }
}
