/*
 * Turns an audit log of an employee controller call into a user action with a Croatian label and
 * detail text. The case is picked by which employee method name the log's MethodName contains.
 * Create and update read the employee's name from the logged parameters, while delete reads an id.
 */
using System;
using IXDELOR.ERV.AuditLogs.Dtos;
using IXDELOR.ERV.Common.Extensions;
using Abp.Auditing;
using Newtonsoft.Json;

namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public class EmployeeUserActionSettingStrategy : IUserActionSettingStrategy
    {
        public void SetFromAuditLog(UserActionDto userAction, AuditLog auditLog)
        {
            // Parses only the text that Between returns for the span after the "employee" key and
            // before "employeeBook", so create and update can read the employee object without the
            // rest of the payload.
            var parameters = JsonConvert.DeserializeObject<dynamic>(auditLog.Parameters.Between("\"employee\":", ",\"employeeBook\""));

            var employeeName = parameters?.nameAndSurname;

            // The checks run in order and the first match returns; if no name matches, userAction
            // is left unchanged.
            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeCreate))
            {
                userAction.Action = "Dodavanje zaposlenika";
                userAction.Details = $"Dodan zaposlenik \"{employeeName}\"";
                return;
            }
            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeUpdate))
            {
                userAction.Action = "Ažuriranje zaposlenika";
                userAction.Details = $"Ažuriran zaposlenik \"{employeeName}\"";
                return;
            }
            if (auditLog.MethodName.Contains(UserActionAuditLogMethodNames.EmployeeDelete))
            {
                // A delete payload has no single employee object, so the whole parameter string is
                // parsed again and only the first entry of model.employees gives the id.
                parameters = JsonConvert.DeserializeObject<dynamic>(auditLog.Parameters);

                string employeeId = parameters?.model?.employees[0]?.id.ToString();

                userAction.Action = "Brisanje zaposlenika";
                userAction.Details = $"Izbrisan zaposlenik s ID-em \"{employeeId}\"";
            }
        }
    }
}
