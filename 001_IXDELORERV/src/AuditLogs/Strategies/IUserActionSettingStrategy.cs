/*
 * Strategy that fills a user action DTO from an audit log entry.
 */
using Abp.Auditing;
using IXDELOR.ERV.AuditLogs.Dtos;

namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public interface IUserActionSettingStrategy
    {
        void SetFromAuditLog(UserActionDto userAction, AuditLog auditLog);
    }
}
