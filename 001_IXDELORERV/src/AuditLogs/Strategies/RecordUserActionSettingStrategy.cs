/*
 * Turns an audit log of a record controller call into a user action with a Croatian label and
 * detail text. The text holds the record's time and the employee id, both read from the logged
 * parameters.
 */
using System;
using IXDELOR.ERV.AuditLogs.Dtos;
using Abp.Auditing;
using Newtonsoft.Json;

namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public class RecordUserActionSettingStrategy : IUserActionSettingStrategy
    {
        public void SetFromAuditLog(UserActionDto userAction, AuditLog auditLog)
        {
            dynamic parameters = JsonConvert.DeserializeObject<dynamic>(auditLog.Parameters);

            // A missing model, record or employeeId yields null, which the interpolation below
            // prints as an empty string.
            string employeeId = parameters?.model?.record?.employeeId?.ToString();

            // If recordTime is absent, both formatted parts are null and the quoted date comes out
            // as a single space.
            DateTime? recordTime = (DateTime?)parameters?.model?.recordTime;

            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.RecordCreate))
            {
                userAction.Action = "Dodavanje zapisa";
                userAction.Details = $"Dodan zapis datuma \"{recordTime?.ToShortDateString()} {recordTime?.ToShortTimeString()}\" zaposleniku s ID-em \"{employeeId}\"";
                return;
            }
            // If neither create nor update matches, userAction is left unchanged.
            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.RecordUpdate))
            {
                userAction.Action = "Ažuriranje zapisa";
                userAction.Details = $"Ažuriran zapis datuma \"{recordTime?.ToShortDateString()} {recordTime?.ToShortTimeString()}\" nad zaposlenikom s ID-em \"{employeeId}\"";
            }
        }
    }
}
