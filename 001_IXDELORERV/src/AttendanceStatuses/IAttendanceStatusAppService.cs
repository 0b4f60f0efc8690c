/*
 * Declares the attendance status service: list, single read by id, create, update and delete by
 * id.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.AttendanceStatuses.Dtos;

namespace IXDELOR.ERV.AttendanceStatuses
{
    public interface IAttendanceStatusAppService : IApplicationService
    {
        List<AttendanceStatusDto> GetAttendanceStatuses(GetAttendanceStatusesInput input);

        AttendanceStatusDto GetAttendanceStatus(int id);

        void Create(CreateUpdateAttendanceStatusInput input);

        void Update(CreateUpdateAttendanceStatusInput input);

        void Delete(int id);
    }
}
