/*
 * Serves the pages for listing, creating, editing and deleting holidays, and every action needs a
 * signed-in user. Each action hands its work to the injected holiday application service. GET
 * actions build a view model for a view. POST actions call the service, set a localized success
 * message and redirect to Index. New and Edit share NewEditViewModel, and IsUpdate tells the view
 * which mode it renders.
 */
using System;
using Abp.AspNetCore.Mvc.Authorization;
using Abp.Authorization;
using Microsoft.AspNetCore.Mvc;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Holidays;
using IXDELOR.ERV.Holidays.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Holidays;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class HolidaysController : ERVControllerBase
    {
        /// <summary>
        /// Set once by dependency injection in the constructor and used by every action.
        /// </summary>
        private readonly IHolidayAppService _holidayAppService;

        public HolidaysController(IHolidayAppService holidayAppService)
        {
            _holidayAppService = holidayAppService;
        }

        public IActionResult Index()
        {
            // An empty GetHolidaysInput is passed, with none of its values set.
            var model = new IndexViewModel
            {
                Holidays = _holidayAppService.GetHolidays(new GetHolidaysInput())
            };
            
            return View(model);
        }

        public IActionResult New()
        {
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Holiday = new CreateUpdateHolidayInput()
            };
            
            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // The message and redirect are reached only if Create returns without throwing.
            _holidayAppService.Create(model.Holiday);
            
            this.SetSuccessMessage(L("Message_HolidayCreateSucces"));
            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var holidayDto = _holidayAppService.GetHoliday(id);
            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Holiday = ObjectMapper.Map<CreateUpdateHolidayInput>(holidayDto)
            };
            
            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The id from the route overwrites any Id the form posted, so the update targets the
            // holiday named in the URL.
            model.Holiday.Id = id;
            
            _holidayAppService.Update(model.Holiday);
            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));
            
            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            _holidayAppService.Delete(id);
            
            this.SetSuccessMessage(L("Message_HolidayDeleteSuccess"));
            return RedirectToAction(nameof(Index));
        }
    }
}
