/*
 * Declares asynchronous operations that check whether a tenant is available and register a new
 * account.
 */
using System.Threading.Tasks;
using Abp.Application.Services;
using IXDELOR.ERV.Authorization.Accounts.Dto;

namespace IXDELOR.ERV.Authorization.Accounts
{
    public interface IAccountAppService : IApplicationService
    {
        Task<IsTenantAvailableOutput> IsTenantAvailable(IsTenantAvailableInput input);

        Task<RegisterOutput> Register(RegisterInput input);
    }
}
