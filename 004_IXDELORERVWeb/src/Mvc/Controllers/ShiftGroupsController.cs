/*
 * Manages shift groups for signed-in users through IShiftAppService. The create and edit pages
 * both load the full shift list into a NewEditViewModel so that shifts can be chosen. The POST
 * actions copy the chosen shift ids from that model onto the group input before saving. Each POST
 * ends by queuing a success message in TempData and redirecting to Index.
 */
using System.Collections.Generic;
using Abp.Application.Services.Dto;
using Abp.AspNetCore.Mvc.Authorization;
using Abp.AutoMapper;
using Abp.Runtime.Validation;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.ShiftGroups;
using Microsoft.AspNetCore.Mvc;
using Abp.Extensions;

namespace IXDELOR.ERV.Web.Mvc.Controllers
{
    [AbpMvcAuthorize]
    public class ShiftGroupsController : ERVControllerBase
    {
        private readonly IShiftAppService _shiftAppService;

        public ShiftGroupsController(IShiftAppService shiftAppService)
        {
            _shiftAppService = shiftAppService;
        }

        // GET: ShiftGroups
        public IActionResult Index()
        {
            var input = new GetShiftGroupListInput();
            List<ShiftGroupListDto> shiftGroups = _shiftAppService.GetShiftGroupList(input);

            var model = new IndexViewModel
            {
                ShiftGroups = shiftGroups
            };

            return View(model);
        }

        // New
        public IActionResult New()
        {
            var input = new CreateUpdateShiftGroupInput();
            // A default GetShiftsInput fetches the shifts offered for selection; Edit loads the
            // same list.
            List<ShiftDto> shifts = _shiftAppService.GetShifts(new GetShiftsInput());

            var model = new NewEditViewModel(input, shifts);

            return View(model);
        }

        // POST: New
        [HttpPost]
        [DisableValidation]
        public IActionResult New(NewEditViewModel model)
        {
            // DisableValidation turns off ABP's action validation here. ShiftIds is set from the
            // model's selection before CreateShiftGroup, so the service gets the chosen shifts
            // rather than whatever was bound to the input.
            var input = model.ShiftGroup;
            input.ShiftIds = model.GetSelectedShiftIds();

            _shiftAppService.CreateShiftGroup(input);

            this.SetSuccessMessage(L("ShiftGroup_Message_CreateSuccess"));

            return RedirectToAction("Index");
        }

        // GET: Edit
        public IActionResult Edit(int id)
        {
            // The stored group is mapped into the create/update input so both modes share one form
            // model; IsUpdate is set after the constructor runs.
            var input = _shiftAppService.GetShiftGroup(new EntityDto { Id = id }).MapTo<CreateUpdateShiftGroupInput>();
            List<ShiftDto> shifts = _shiftAppService.GetShifts(new GetShiftsInput());
            var model = new NewEditViewModel(input, shifts) { IsUpdate = true };

            return View(model);
        }

        // POST: Edit
        [HttpPost]
        [DisableValidation]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            var input = model.ShiftGroup;
            // The route id overrides any posted Id, and the selected shift ids replace the input's
            // list before the update.
            input.Id = id;
            input.ShiftIds = model.GetSelectedShiftIds();

            _shiftAppService.UpdateShiftGroup(input);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction("Index");
        }

        // POST: Delete
        [HttpPost]
        public IActionResult Delete(int id)
        {
            _shiftAppService.DeleteShiftGroup(new EntityDto { Id = id });

            this.SetSuccessMessage(L("ShiftGroup_Message_DeleteSuccess"));

            return RedirectToAction("Index");
        }
    }
}
