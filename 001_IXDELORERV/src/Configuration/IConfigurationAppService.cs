/*
 * Declares one asynchronous operation that changes the UI theme.
 */
using System.Threading.Tasks;
using IXDELOR.ERV.Configuration.Dto;

namespace IXDELOR.ERV.Configuration
{
    public interface IConfigurationAppService
    {
        Task ChangeUiTheme(ChangeUiThemeInput input);
    }
}
