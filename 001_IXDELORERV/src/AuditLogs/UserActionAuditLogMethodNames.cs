/*
 * Method-name fragments the audit search matches by substring; devices, employees and records
 * share the same values, and the service name tells them apart.
 */
namespace IXDELOR.ERV.AuditLogs
{
    public static class UserActionAuditLogMethodNames
    {
        public static string DeviceCreate = "New";
        public static string DeviceUpdate = "Edit";
        public static string DeviceDelete = "Delete";
        public static string EmployeeCreate = "New";
        public static string EmployeeUpdate = "Edit";
        public static string EmployeeDelete = "Delete";
        public static string RecordCreate = "New";
        public static string RecordUpdate = "Edit";
    }
}
