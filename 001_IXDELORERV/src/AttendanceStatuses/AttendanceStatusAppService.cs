/*
 * Lists, reads, creates, updates and deletes attendance statuses in one repository, using
 * ObjectMapper to map between entities and DTOs. The list translates each name where it can and
 * flags statuses 1 and 2 as read-only. Create and Update both run Validate, which rejects a name
 * that another row already uses. Before that, Update reloads the stored row so the input cannot
 * change the id or the number.
 */
using System.Collections.Generic;
using System.Linq;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.Localization;
using Abp.UI;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Localization.SourceFiles;
using Microsoft.EntityFrameworkCore;

namespace IXDELOR.ERV.AttendanceStatuses
{
    public class AttendanceStatusAppService : ERVAppServiceBase, IAttendanceStatusAppService
    {
        private readonly ILocalizationManager _localizationManager;
        private readonly IRepository<AttendanceStatus> _attendanceStatusRepository;

        public AttendanceStatusAppService(ILocalizationManager localizationManager,
            IRepository<AttendanceStatus> attendanceStatusRepository)
        {
            _localizationManager = localizationManager;
            _attendanceStatusRepository = attendanceStatusRepository;
        }

        public List<AttendanceStatusDto> GetAttendanceStatuses(GetAttendanceStatusesInput input)
        {
            // The input has no filters, so every status is returned.
            var attendanceStatuses = _attendanceStatusRepository.GetAll().ToList();

            var output = ObjectMapper.Map<List<AttendanceStatusDto>>(attendanceStatuses);

            foreach (var status in output)
            {
                // Hyphens are dropped to build the key, so Check-In looks up
                // AttendanceStatus_Name_CheckIn; a result containing '[' counts as untranslated,
                // and the stored name is kept.
                var statusLocalizedString = _localizationManager.GetString(LocalizationSourceName,
                    "AttendanceStatus_Name_" +
                    status.Name.Replace("-", ""));

                status.Name = statusLocalizedString.Contains("[")
                    ? status.Name
                    : statusLocalizedString;

                // Only statuses numbered 1 or 2 get the read-only flag.
                status.IsReadOnly = status.Number == 1 || status.Number == 2;
            }

            return output;
        }

        public AttendanceStatusDto GetAttendanceStatus(int id)
        {
            // The repository's Get throws EntityNotFoundException when the id is missing.
            var result = _attendanceStatusRepository.Get(id);

            return ObjectMapper.Map<AttendanceStatusDto>(result);
        }

        public void Create(CreateUpdateAttendanceStatusInput input)
        {
            var attendanceStatus = ObjectMapper.Map<AttendanceStatus>(input);

            Validate(attendanceStatus);
            _attendanceStatusRepository.Insert(attendanceStatus);
        }

        public void Update(CreateUpdateAttendanceStatusInput input)
        {
            // AsNoTracking leaves the loaded row detached, so updating the newly mapped entity
            // with the same key does not clash with a tracked copy.
            var dbAttendanceStatus = _attendanceStatusRepository.GetAll().AsNoTracking()
                .FirstOrDefault(d => d.Id == input.Id);
            if (dbAttendanceStatus == null)
                throw new EntityNotFoundException();

            var attendanceStatus = ObjectMapper.Map<AttendanceStatus>(input);
            // The id is taken from the database row, so the update applies only to a row that
            // exists; the number is kept too, as the input carries only the name.
            attendanceStatus.Id = dbAttendanceStatus.Id;
            attendanceStatus.Number = dbAttendanceStatus.Number;

            Validate(attendanceStatus);
            _attendanceStatusRepository.Update(attendanceStatus);
        }

        public void Delete(int id)
        {
            _attendanceStatusRepository.Delete(id);
        }

        private void Validate(AttendanceStatus status)
        {
            // Leaving out the row's own id lets an update keep its name. On create, any existing
            // row with the same name fails the check.
            if (_attendanceStatusRepository.GetAll().Any(d => d.Id != status.Id && d.Name == status.Name))
                throw new UserFriendlyException(L("Error"), L("Validation_AttendanceStatusNameExists"));
        }
    }
}
