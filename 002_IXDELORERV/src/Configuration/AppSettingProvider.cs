using System.Collections.Generic;
using Abp.Configuration;

namespace IXDELOR.ERV.Configuration
{
    /// <summary>
    /// Declares the settings the application stores; the UI theme is kept per user.
    /// </summary>
    public class AppSettingProvider : SettingProvider
    {
        public override IEnumerable<SettingDefinition> GetSettingDefinitions(SettingDefinitionProviderContext context)
        {
            return new[]
            {
                new SettingDefinition(AppSettingNames.UiTheme, "red",
                    scopes: SettingScopes.Application | SettingScopes.Tenant | SettingScopes.User, isVisibleToClients: true)
            };
        }
    }
}
