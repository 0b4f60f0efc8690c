/*
 * Declares the session service contract, with one asynchronous call that returns the current login
 * information.
 */
using Abp.Application.Services;
using IXDELOR.ERV.Sessions.Dto;
using System.Threading.Tasks;

namespace IXDELOR.ERV.Sessions
{
    public interface ISessionAppService : IApplicationService
    {
        Task<GetCurrentLoginInformationsOutput> GetCurrentLoginInformations();
    }
}
