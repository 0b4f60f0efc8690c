/*
 * Builds the current login information. The application's version and release date are always
 * filled in; the tenant and user are added only when the session carries their ids.
 */
using System.Threading.Tasks;
using Abp.Auditing;
using IXDELOR.ERV.Sessions.Dto;

namespace IXDELOR.ERV.Sessions
{
    public class SessionAppService : ERVAppServiceBase, ISessionAppService
    {
        [DisableAuditing]
        public async Task<GetCurrentLoginInformationsOutput> GetCurrentLoginInformations()
        {
            var output = new GetCurrentLoginInformationsOutput
            {
                Application = new ApplicationInfoDto
                {
                    Version = AppVersionHelper.Version,
                    ReleaseDate = AppVersionHelper.ReleaseDate
                }
            };

            // Checking HasValue first keeps the base helpers from reading a missing id, so an
            // anonymous host caller gets both Tenant and User left null.
            if (AbpSession.TenantId.HasValue)
            {
                output.Tenant = ObjectMapper.Map<TenantLoginInfoDto>(await GetCurrentTenantAsync());
            }

            if (AbpSession.UserId.HasValue)
            {
                output.User = ObjectMapper.Map<UserLoginInfoDto>(await GetCurrentUserAsync());
            }

            return output;
        }
    }
}
