/*
 * Serves the event pages to signed-in users: a list, a shared create/edit form and a delete action
 * backed by the event application service. Each POST saves through the service, sets a localized
 * success message and redirects to Index.
 */
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Events;

using Abp.AspNetCore.Mvc.Authorization;

using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class EventsController : ERVControllerBase
    {
        private readonly IEventAppService _eventAppService;

        public EventsController(IEventAppService eventAppService)
        {
            _eventAppService = eventAppService;
        }

        public IActionResult Index()
        {
            var model = new IndexViewModel
            {
                Events = _eventAppService.GetEvents(new GetEventsInput())
            };

            return View(model);
        }

        public IActionResult New()
        {
            // New events start with IsCalculatedInWorkingTime set to true; all other fields are
            // blank.
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Event = new CreateUpdateEventInput
                {
                    IsCalculatedInWorkingTime = true
                }
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            _eventAppService.Create(model.Event);

            this.SetSuccessMessage(L("Message_EventCreateSucces"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var evnt = _eventAppService.GetEvent(id);

            // The loaded event is mapped into the same input type New uses, and IsUpdate tells the
            // shared view which mode it is in.
            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Event = ObjectMapper.Map<CreateUpdateEventInput>(evnt)
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overwrites any posted Id, so the update targets the record in the
            // address.
            model.Event.Id = id;
            _eventAppService.Update(model.Event);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            // Delete is POST-only, so a plain link cannot remove an event.
            _eventAppService.Delete(id);

            this.SetSuccessMessage(L("Message_EventDeleteSuccess"));

            return RedirectToAction(nameof(Index));
        }
    }
}
