/*
 * Sets Action and Details to empty strings rather than leaving them null, so the row has text with
 * nothing to show.
 */
using System;
using Abp.Auditing;
using IXDELOR.ERV.AuditLogs.Dtos;
using Newtonsoft.Json;

namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public class DefaultUserActionSettingStrategy : IUserActionSettingStrategy
    {
        public void SetFromAuditLog(UserActionDto userAction, AuditLog auditLog)
        {
            userAction.Action = string.Empty;
            userAction.Details = string.Empty;
        }
    }
}
