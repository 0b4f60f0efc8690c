/*
 * Picks the user-action strategy for an audit log by testing which controller name its service
 * name contains. Any other name falls back to the default strategy, so the result is never null.
 */
namespace IXDELOR.ERV.AuditLogs.Strategies
{
    public static class UserActionSettingStrategyFactory
    {
        public static IUserActionSettingStrategy Create(string auditLogServiceName)
        {
            IUserActionSettingStrategy strategy = null;

            // Tests run in order and the first substring match wins; a null service name throws
            // here.
            if (auditLogServiceName.Contains("DevicesController"))
            {
                strategy = new DeviceUserActionSettingStrategy();
            }
            else if (auditLogServiceName.Contains("EmployeesController"))
            {
                strategy = new EmployeeUserActionSettingStrategy();
            }
            else if (auditLogServiceName.Contains("RecordsController"))
            {
                strategy = new RecordUserActionSettingStrategy();
            }
            else
            {
                strategy = new DefaultUserActionSettingStrategy();
            }

            return strategy;
        }
    }
}
