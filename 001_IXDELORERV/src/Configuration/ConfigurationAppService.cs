using System.Threading.Tasks;
using Abp.Authorization;
using Abp.Runtime.Session;
using IXDELOR.ERV.Configuration.Dto;

namespace IXDELOR.ERV.Configuration
{
    [AbpAuthorize]
    public class ConfigurationAppService : ERVAppServiceBase, IConfigurationAppService
    {
        public async Task ChangeUiTheme(ChangeUiThemeInput input)
        {
            await SettingManager.ChangeSettingForUserAsync(AbpSession.ToUserIdentifier(), AppSettingNames.UiTheme, input.Theme);
        }
    }
}
