/*
 * Declares the event service: list, read by id, create, update, delete, and a separate query that
 * lists employee events.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Events.Dtos;

namespace IXDELOR.ERV.Events
{
    public interface IEventAppService : IApplicationService
    {
        List<EventDto> GetEvents(GetEventsInput input);

        EventDto GetEvent(int id);

        void Create(CreateUpdateEventInput input);

        void Update(CreateUpdateEventInput input);

        void Delete(int id);

        List<EmployeeEventDto> GetEmployeeEvents(GetEmployeeEventsInput input);
    }
}
