/*
 * Fills a user action's Action and Details from a device audit entry. The entry's JSON parameters
 * are parsed as dynamic, and the method name picks the create, update or delete wording.
 */
using Abp.Auditing;
using IXDELOR.ERV.AuditLogs.Dtos;
using Newtonsoft.Json;

namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public class DeviceUserActionSettingStrategy : IUserActionSettingStrategy
    {
        public void SetFromAuditLog(UserActionDto userAction, AuditLog auditLog)
        {
            // The null-conditional chain keeps a missing property from throwing, so an absent name
            // or id shows as empty quotes.
            var parameters = JsonConvert.DeserializeObject<dynamic>(auditLog.Parameters);

            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.DeviceCreate))
            {
                var deviceName = parameters?.model?.device?.name?.ToString();
                userAction.Action = "Dodavanje uređaja";
                userAction.Details = $"Dodan uređaj \"{deviceName}\"";
                return;
            }

            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.DeviceUpdate))
            {
                var deviceName = parameters?.model?.device?.name?.ToString();
                userAction.Action = "Ažuriranje uređaja";
                userAction.Details = $"Ažuriran uređaj \"{deviceName}\"";
                return;
            }

            // A method name matching none of the three fragments leaves Action and Details as they
            // were.
            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.DeviceDelete))
            {
                var deviceId = parameters?.id?.ToString();
                userAction.Action = "Brisanje uređaja";
                userAction.Details = $"Izbrisan uređaj s ID-em \"{deviceId}\"";
            }
        }
    }
}
