/*
 * Selects one employee and a date for a monthly report, with localized messages for a missing
 * value.
 */
using IXDELOR.ERV.Localization.SourceFiles;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetMonthlyReportInput
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [DataType(DataType.Text, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_WrongDateFormat")]
        public DateTime Date { get; set; }

        /// <summary>
        /// Required never fails on a plain int, so Range rejects the default 0, which reports the
        /// required-field message.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [Range(1, int.MaxValue, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public int EmployeeId { get; set; }
    }
}
