/*
 * Validates the user form and carries the role names and role-department rows that the service
 * applies itself after mapping. Every validation message is a named key in the ERV resource, so
 * the client sees localized text. AutoMapFrom UserDto fills the form when editing, and the map to
 * User is configured in ERVApplicationModule.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Users.Dto
{
    /// <summary>
    /// Shared by Create and Update. Password is hashed on create and ignored on update; the map to
    /// User leaves roles and departments to the service.
    /// </summary>
    [AutoMapFrom(typeof(UserDto))]
    public class CreateUpdateUserDto : EntityDto<long>
    {
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(256, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string UserName { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(64, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Name { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [MaxLength(64, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Surname { get; set; }

        /// <summary>
        /// The address must be present, look like an e-mail address and stay within 256 characters;
        /// each failure has its own message key.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        [EmailAddress(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_EmailAddress")]
        [MaxLength(256, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string EmailAddress { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// The names of the roles the user should hold. UserDto carries them as an array, and
        /// AutoMapper converts between the two.
        /// </summary>
        public List<string> RoleNames { get; set; }

        /// <summary>
        /// Not required, so it may be left empty; when given, it is capped at 32 characters.
        /// </summary>
        [MaxLength(32, ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_MaxString")]
        public string Password { get; set; }

        public List<UserRoleDepartmentDto> UserRoleDepartments { get; set; }
    }
}
