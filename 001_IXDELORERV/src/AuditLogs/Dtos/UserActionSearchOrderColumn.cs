/*
 * Sort columns for the user action search: Date is 0 and Details is 3.
 */
namespace IXDELOR.ERV.AuditLogs.Dtos
{
	public enum UserActionSearchOrderColumn
	{
		Date,
		User,
		Action,
		Details
	}
}
