using System.Collections.Generic;
using Abp.Configuration;

namespace IXDELOR.ERV.Configuration
{
    /// <summary>
    /// Declares the settings the application stores: none so far.
    /// </summary>
    public class AppSettingProvider : SettingProvider
    {
        public override IEnumerable<SettingDefinition> GetSettingDefinitions(SettingDefinitionProviderContext context)
        {
            return new SettingDefinition[0];
        }
    }
}
