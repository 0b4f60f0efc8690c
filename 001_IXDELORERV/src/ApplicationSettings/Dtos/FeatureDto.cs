/*
 * Carries one feature's id, stored name, translated name and decrypted value, and requires the
 * value to be present.
 */
using System.ComponentModel.DataAnnotations;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.ApplicationSettings.Dtos
{
    public class FeatureDto : EntityDto<long>
    {
        public string Name { get; set; }

        public string TranslatedName { get; set; }

        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV), ErrorMessageResourceName = "Validation_RequiredField")]
        public string Value { get; set; }
    }
}
