/*
 * Declares queries for the last successful record download log and for paged user action searches.
 */
using Abp.Application.Services;
using IXDELOR.ERV.AuditLogs.Dtos;

namespace IXDELOR.ERV.AuditLogs
{
    public interface IAuditLogAppService : IApplicationService
    {
        AuditLogDto GetLastSuccesfulRecordDownloadLog();

        SearchUserActionOutput SearchUserActions(SearchUserActionInput input);
    }
}
