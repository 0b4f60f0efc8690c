/*
 * Registers a localization source named "ERV" whose strings come from the compiled ERV resource
 * file. ERVCoreModule.PreInitialize calls Configure, so the source exists before any module
 * resolves localized text.
 */
using Abp.Configuration.Startup;
using Abp.Localization.Dictionaries;
using Abp.Localization.Dictionaries.Xml;
using Abp.Localization.Sources.Resource;
using IXDELOR.ERV.Localization.SourceFiles;

namespace IXDELOR.ERV.Localization
{
    public static class ERVLocalizationConfigurer
    {
        public static void Configure(ILocalizationConfiguration localizationConfiguration)
        {
            localizationConfiguration.Sources.Add(
                new ResourceFileLocalizationSource(ERVConsts.LocalizationSourceName,
                    SourceFiles.ERV.ResourceManager
                )
            );
        }
    }
}
