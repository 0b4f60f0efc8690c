/*
 * Provides list, create, edit and delete pages for attendance statuses on top of
 * IAttendanceStatusAppService. Each POST calls the service, sets a success message and redirects
 * to the list, so a refresh does not repeat the action. New and Edit share one view model and
 * view, told apart by IsUpdate; Edit maps the loaded status to the same input type the create form
 * posts.
 */
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.AttendanceStatuses;

using Abp.AspNetCore.Mvc.Authorization;

using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    /// <summary>
    /// Any logged-in user may use these actions, as with departments.
    /// </summary>
    [AbpMvcAuthorize]
    public class AttendanceStatusesController : ERVControllerBase
    {
        private readonly IAttendanceStatusAppService _attendanceStatusAppService;

        public AttendanceStatusesController(IAttendanceStatusAppService attendanceStatusAppService)
        {
            _attendanceStatusAppService = attendanceStatusAppService;
        }

        public IActionResult Index()
        {
            // The list request is passed with every field of GetAttendanceStatusesInput left at
            // its default.
            var model = new IndexViewModel
            {
                AttendanceStatuses = _attendanceStatusAppService.GetAttendanceStatuses(new GetAttendanceStatusesInput())
            };

            return View(model);
        }

        public IActionResult New()
        {
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                AttendanceStatus = new CreateUpdateAttendanceStatusInput()
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // The success message and redirect are reached only if Create returns without
            // throwing.
            _attendanceStatusAppService.Create(model.AttendanceStatus);

            this.SetSuccessMessage(L("Message_AttendanceStatusCreateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var attendanceStatus = _attendanceStatusAppService.GetAttendanceStatus(id);

            // Mapping to the input type lets the shared form show the stored values and post them
            // back in the shape Update expects.
            var model = new NewEditViewModel
            {
                IsUpdate = true,
                AttendanceStatus = ObjectMapper.Map<CreateUpdateAttendanceStatusInput>(attendanceStatus)
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overrides any id in the posted body, so the record updated is the one
            // in the URL.
            model.AttendanceStatus.Id = id;
            _attendanceStatusAppService.Update(model.AttendanceStatus);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            // Delete answers only POST, which the global antiforgery filter set in Startup checks
            // for a token.
            _attendanceStatusAppService.Delete(id);

            this.SetSuccessMessage(L("Message_AttendanceStatusDeleteSuccess"));

            return RedirectToAction(nameof(Index));
        }
    }
}
