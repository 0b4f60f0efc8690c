/*
 * Validates company form input and maps it both ways: from CompanyDto to fill the edit form, and
 * to Company for saving. Only Name is validated, with localized messages taken from the ERV
 * resource.
 */
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Companies.Dtos
{
    /// <summary>
    /// Shared by Create and Update; Update takes the id from the route.
    /// </summary>
    [AutoMapFrom(typeof(CompanyDto))]
    [AutoMapTo(typeof(Company))]
    public class CreateUpdateCompanyInput : EntityDto
    {
        /// <summary>
        /// The cap comes from Company.MaxNameLength, so the input limit follows the entity's
        /// constant.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(Company.MaxNameLength, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }

        public string Address { get; set; }

        public string PostalNumber { get; set; }

        public string City { get; set; }
    }
}
