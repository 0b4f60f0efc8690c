/*
 * Application service for events, giving CRUD over the event repository plus a report that builds
 * employee events from records. GetEvents adds attendance status names taken from the attendance
 * status service. Create and Update both go through Validate to keep event names unique.
 * GetEmployeeEvents loads all events plus the employees and records in range, hands them to
 * EmployeeEventProcessor, and flattens its output into DTOs.
 */
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using Abp.UI;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Records;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Events
{
    public class EventAppService : ERVAppServiceBase, IEventAppService
    {
        private readonly IRepository<Event> _eventRepository;
        private readonly IRepository<Record> _recordRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IAttendanceStatusAppService _attendanceStatusAppService;

        public EventAppService
            (
                IRepository<Event> eventRepository,
                IRepository<Record> recordRepository,
                IRepository<Employee> employeeRepository,
                IAttendanceStatusAppService attendanceStatusAppService
            )
        {
            _eventRepository = eventRepository;
            _recordRepository = recordRepository;
            _employeeRepository = employeeRepository;
            _attendanceStatusAppService = attendanceStatusAppService;
        }

        public List<EventDto> GetEvents(GetEventsInput input)
        {
            var events = _eventRepository.GetAll().ToList();
            var dtos = ObjectMapper.Map<List<EventDto>>(events);
            var attendanceStatuses = _attendanceStatusAppService.GetAttendanceStatuses(new GetAttendanceStatusesInput());

            foreach (var eventDto in dtos)
            {
                // Every DTO was mapped from this same list, so First always finds the source
                // entity by Id; the status Ids are then read from that entity.
                var @event = events.First(e => e.Id == eventDto.Id); 

                // FirstOrDefault with ?. leaves the name null, rather than throwing, when no
                // attendance status has the Id.
                eventDto.BeginningAttendanceStatusName = attendanceStatuses.FirstOrDefault(s => s.Id == @event.BeginningAttendanceStatusId)?.Name;
                eventDto.EndingAttendanceStatusName = attendanceStatuses.FirstOrDefault(s => s.Id == @event.EndingAttendanceStatusId)?.Name;
            }

            return dtos;
        }

        public EventDto GetEvent(int id)
        {
            var @event = _eventRepository.Get(id);
            return ObjectMapper.Map<EventDto>(@event);
        }

        public void Create(CreateUpdateEventInput input)
        {
            var @event = ObjectMapper.Map<Event>(input);

            // Checked before Insert, so a duplicate name throws without writing anything.
            Validate(@event);

            _eventRepository.Insert(@event);
        }

        public void Update(CreateUpdateEventInput input)
        {
            // AsNoTracking keeps this copy out of the change tracker; a tracked copy would
            // conflict when Update attaches the newly mapped entity with the same key.
            var eventFromRepository = _eventRepository.GetAll().AsNoTracking().FirstOrDefault(d => d.Id == input.Id);
            if (eventFromRepository == null)
            {
                throw new EntityNotFoundException();
            }

            // A fresh entity is built from the input, so the stored row takes all of its mapped
            // values from the input.
            var @event = ObjectMapper.Map<Event>(input);
            @event.Id = eventFromRepository.Id;

            Validate(@event);

            _eventRepository.Update(@event);
        }

        public void Delete(int id)
        {
            _eventRepository.Delete(id);
        }

        public List<EmployeeEventDto> GetEmployeeEvents(GetEmployeeEventsInput input)
        {
            var events = _eventRepository.GetAllList();
            var employees = _employeeRepository.GetAllList(e => input.EmployeeIds.Contains(e.Id));
            // Only the Date parts are compared, so both ends count as whole days: a record created
            // at any time on EndingDate's day is included.
            var records = _recordRepository.GetAll().Where(r => input.EmployeeIds.Contains(r.EmployeeId) && r.CreationTime.Date >= input.BeginningDate.Date && r.CreationTime.Date <= input.EndingDate.Date).ToList();

            var employeeEventProcessor = new EmployeeEventProcessor(events);
            // The processor gets every event but only the filtered employees and records, along
            // with the original range.
            var employeeEvents = employeeEventProcessor.Process(employees, records, input.BeginningDate, input.EndingDate);

            var employeeEventDtos = new List<EmployeeEventDto>();

            foreach (var employeeEvent in employeeEvents)
            {
                employeeEventDtos.Add(new EmployeeEventDto
                {
                    EmployeeId = employeeEvent.Employee.Id,
                    EmployeeNumber = employeeEvent.Employee.Number,
                    EmployeeNameAndSurname = employeeEvent.Employee.NameAndSurname,

                    EventId = employeeEvent.Event.Id,
                    EventName = employeeEvent.Event.Name,
                    EventIsCalculatedInWorkingTime = employeeEvent.Event.IsCalculatedInWorkingTime,

                    BeginningRecordTime = employeeEvent.BeginningRecord?.CreationTime,
                    EndingRecordTime = employeeEvent.EndingRecord?.CreationTime,

                    Date = employeeEvent.Date,
                    TotalTime = employeeEvent.TotalTime,
                    IsCompleted = employeeEvent.IsCompleted
                });
            }

            return employeeEventDtos;
        }

        #region Helpers

        private void Validate(Event @event)
        {
            // Excluding the event's own Id lets an update keep its current name: renaming event 5
            // to a name event 7 already holds throws, while saving event 5 under its unchanged
            // name passes.
            if (_eventRepository.GetAll().Any(d => d.Id != @event.Id && d.Name == @event.Name))
            {
                throw new UserFriendlyException(L("Error"), L("Validation_EventNameExists"));
            }
        }

        #endregion
    }
}
