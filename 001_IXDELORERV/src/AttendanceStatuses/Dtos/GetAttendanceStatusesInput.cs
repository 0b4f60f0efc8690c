/*
 * An empty input type for the status list query.
 */
namespace IXDELOR.ERV.AttendanceStatuses.Dtos
{
    public class GetAttendanceStatusesInput
    {
    }
}
