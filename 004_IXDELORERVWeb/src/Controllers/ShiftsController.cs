/*
 * Serves the shift pages, where a shift is saved together with one shift-day template and the day
 * numbers that template applies to. The forms collect the shift, a ShiftDay and a list of day
 * checkboxes. On POST, the checked boxes become ShiftDayNumbers in a
 * CreateUpdateShiftWithDaysInput, so the service creates or updates the shift and its days in one
 * call. Edit rebuilds the ticked boxes from the shift's stored days. Shift types are looked up on
 * ShiftType by numeric value.
 */
using System.Linq;
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Shifts;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class ShiftsController : ERVControllerBase
    {
        private readonly IShiftAppService _shiftAppService;

        public ShiftsController(IShiftAppService shiftAppService)
        {
            _shiftAppService = shiftAppService;
        }

        public IActionResult Index()
        {
            var shifts = _shiftAppService.GetShifts(new GetShiftsInput());
            var model = new IndexViewModel(shifts);
            
            return View(model);
        }

        public IActionResult New(int? id)
        {
            // Without an id, the type defaults to Defined. When FromValue returns null for the id,
            // the action answers 404.
            var shiftType = id.HasValue
                ? ShiftType.FromValue(id.Value)
                : ShiftType.Defined;
            if (shiftType is null)
            {
                return NotFound();
            }
            
            var model = new NewEditViewModel
            {
                IsUpdate = false
            };
            model.SetDefaults();
            // The chosen type is written after SetDefaults, so it is the value the form starts
            // with.
            model.Shift.ShiftTypeValue = shiftType.Value;
            
            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // The shift's type is copied onto the shift day so both carry the same value. If no
            // type was posted, the shift day keeps whatever value it bound.
            var shiftType = model?.Shift?.ShiftTypeValue; 
            if (shiftType.HasValue)
            {
                model.ShiftDay.ShiftTypeValue = shiftType.Value;
            }

            var input = new CreateUpdateShiftWithDaysInput
            {
                CreateUpdateShiftInput = model.Shift,
                CreateUpdateShiftDayInput = model.ShiftDay,
                ShiftDayNumbers = model.ShiftDayCheckboxItems.Where(s => s.IsChecked)
                    .Select(s => s.DayNumber).ToList()
            };

            _shiftAppService.CreateShiftWithDays(input);
            
            this.SetSuccessMessage(L("Message_ShiftCreateSuccess"));;
            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var shiftDto = _shiftAppService.GetShift(id);
            var shiftDayDtos = _shiftAppService.GetShiftDays(id);

            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Shift = ObjectMapper.Map<CreateUpdateShiftInput>(shiftDto),
                ShiftDay = ObjectMapper.Map<CreateUpdateShiftDayInput>(shiftDayDtos.FirstOrDefault())
            };
            // A box is ticked when any stored day has its DayNumber, so stored days 2 and 4 tick
            // boxes 2 and 4.
            foreach (var dayCheckbox in model.ShiftDayCheckboxItems)
            {
                if (shiftDayDtos.Any(d => d.DayNumber == dayCheckbox.DayNumber))
                {
                    dayCheckbox.IsChecked = true;
                }
            }
            
            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overrides any posted Id, and the day numbers are rebuilt from the
            // checkboxes the same way as in New.
            model.Shift.Id = id;

            var input = new CreateUpdateShiftWithDaysInput
            {
                CreateUpdateShiftInput = model.Shift,
                CreateUpdateShiftDayInput = model.ShiftDay,
                ShiftDayNumbers = model.ShiftDayCheckboxItems.Where(s => s.IsChecked)
                    .Select(s => s.DayNumber).ToList()
            };
            
            _shiftAppService.UpdateShiftWithDays(input);
            
            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));
            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            // After deleting, the action sets the success message and redirects to Index, as the
            // other POST actions do.
            _shiftAppService.Delete(id);
            
            this.SetSuccessMessage(L("Message_ShiftDeleteSuccess"));
            return RedirectToAction(nameof(Index));
        }
    }
}
