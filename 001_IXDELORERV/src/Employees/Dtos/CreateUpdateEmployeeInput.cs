/*
 * Carries the editable core fields of one employee for create and update requests. AutoMapper maps
 * it from EmployeeDto and to the Employee entity. Data annotations check the values, and their
 * error messages come from the ERV localization resources.
 */
using Abp.AutoMapper;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Employees.Dtos
{
    /// <summary>
    /// Inherits an int Id from the ABP EntityDto base.
    /// </summary>
    [AutoMapFrom(typeof(EmployeeDto))]
    [AutoMapTo(typeof(Employee))]
    public class CreateUpdateEmployeeInput : Abp.Application.Services.Dto.EntityDto
    {
        /// <summary>
        /// For a non-nullable int, Required always passes, so Range alone rejects values such as 0
        /// or 1000. Only 1 through 999 are accepted.
        /// </summary>
        [Range(1, 999, ErrorMessageResourceName = "Validation_MinMaxNumber", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        [Required(ErrorMessageResourceName = "Validation_RequiredField", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public int Number { get; set; }

        /// <summary>
        /// By default, Required rejects null, empty and whitespace-only strings, and MaxLength then
        /// caps the name at 100 characters.
        /// </summary>
        [Required(ErrorMessageResourceName = "Validation_RequiredField", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        [MaxLength(100, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string NameAndSurname { get; set; }


        /// <summary>
        /// MaxLength treats null as valid, so these optional strings are only limited to 30
        /// characters when a value is supplied.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string DevicePassword { get; set; }

        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string DeviceCardNumber { get; set; }

        public bool IsDeviceAdministrator { get; set; }

        public bool IsEmployed { get; set; }

        public bool AutomaticShiftAssignment { get; set; }

        public bool AutomaticAttendanceStatusAssignment { get; set; }


        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string Telephone { get; set; }


        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string CellPhone { get; set; }


        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string Email { get; set; }

        /// <summary>
        /// No annotation checks these nullable ids, so null is accepted for each of them.
        /// </summary>
        public int? CompanyId { get; set; }

        public int? ShiftId { get; set; }

        public int? ShiftGroupId { get; set; }

        public int? DepartmentId { get; set; }
    }
}
