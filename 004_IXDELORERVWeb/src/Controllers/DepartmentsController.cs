/*
 * Serves the department pages to signed-in users: a list, a shared create/edit form and a delete
 * action, each passing straight to the department application service. Every POST calls the
 * service, stores a localized success message and redirects to Index, so refreshing the page after
 * a submit reloads the list instead of posting the form again.
 */
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Departments;

using Abp.AspNetCore.Mvc.Authorization;

using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    /// <summary>
    /// Without a permission name the attribute only requires an authenticated user.
    /// </summary>
    [AbpMvcAuthorize]
    public class DepartmentsController : ERVControllerBase
    {
        private readonly IDepartmentAppService _departmentAppService;

        public DepartmentsController(IDepartmentAppService departmentAppService)
        {
            _departmentAppService = departmentAppService;
        }

        public IActionResult Index()
        {
            // An empty GetDepartmentsInput is passed, so the list is requested with no filter
            // values set.
            var model = new IndexViewModel
            {
                Departments = _departmentAppService.GetDepartments(new GetDepartmentsInput())
            };

            return View(model);
        }

        public IActionResult New()
        {
            // New and Edit share NewEditViewModel; IsUpdate tells the view which mode it renders,
            // and a fresh input gives it blank fields.
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Department = new CreateUpdateDepartmentInput()
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            _departmentAppService.Create(model.Department);

            this.SetSuccessMessage(L("Message_DepartmentCreateSucces"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var department = _departmentAppService.GetDepartment(id);

            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Department = ObjectMapper.Map<CreateUpdateDepartmentInput>(department)
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overwrites any Id in the posted form, so the record updated is the one
            // in the address.
            model.Department.Id = id;
            _departmentAppService.Update(model.Department);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            // Delete is POST-only, so a plain link cannot remove a department.
            _departmentAppService.Delete(id);

            this.SetSuccessMessage(L("Message_DepartmentDeleteSuccess"));

            return RedirectToAction(nameof(Index));
        }
    }
}
