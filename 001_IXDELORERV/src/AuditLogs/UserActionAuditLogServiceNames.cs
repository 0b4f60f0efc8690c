/*
 * String constants that hold the controller names for devices, employees and records.
 */
namespace IXDELOR.ERV.AuditLogs
{
    public static class UserActionAuditLogServiceNames
    {
        public const string Device = "DevicesController";

        public const string Employee = "EmployeesController";

        public const string Record = "RecordsController";
    }
}
