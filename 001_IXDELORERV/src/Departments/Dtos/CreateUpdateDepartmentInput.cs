/*
 * Validates department input, mapping from DepartmentDto to fill the edit form and to Department
 * when saving. Name is its only field: it is required, capped by Department.MaxNameLength, and its
 * messages come localized from ERV resource keys.
 */
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Departments.Dtos
{
    /// <summary>
    /// Shared by Create and Update; Update takes the id from the route.
    /// </summary>
    [AutoMapFrom(typeof(DepartmentDto))]
    [AutoMapTo(typeof(Department))]
    public class CreateUpdateDepartmentInput : EntityDto
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(Department.MaxNameLength, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }
    }
}
