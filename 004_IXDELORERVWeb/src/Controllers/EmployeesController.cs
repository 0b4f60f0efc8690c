/*
 * Handles employee records and their books for signed-in users, plus bulk actions that also
 * involve a device. Single records go through New and Edit, which always send an employee and its
 * book together in one service call. Group edit, upload and delete share a two-step pattern. First
 * a GET or a custom-route POST receives ids, reloads those employees from the service and renders
 * a view. Then the plain POST sends the listed employees' ids, with a device id and options where
 * used, to the service and redirects to Index.
 */
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Employees;

using Abp.AspNetCore.Mvc.Authorization;
using Abp.Application.Services.Dto;

using Microsoft.AspNetCore.Mvc;
using IXDELOR.ERV.Devices.Dtos;
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class EmployeesController : ERVControllerBase
    {
        private readonly IEmployeeAppService _employeeAppService;

        public EmployeesController(IEmployeeAppService employeeAppService)
        {
            _employeeAppService = employeeAppService;
        }

        public IActionResult Index()
        {
            // The page is rendered without a model; employee data is served separately by Search
            // as JSON.
            return View();
        }

        public JsonResult Search(SearchInput input)
        {
            var output = _employeeAppService.Search(input);
            return Json(output);
        }

        public IActionResult New()
        {
            // Number is prefilled with the service's first free number and IsEmployed starts true;
            // the book starts blank.
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Employee = new CreateUpdateEmployeeInput
                {
                    Number = _employeeAppService.GetFirstAvailableNumber(),
                    IsEmployed = true,
                },
                EmployeeBook = new CreateUpdateEmployeeBookInput(),
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // Employee and book are wrapped into one input so the service receives both in a
            // single call.
            var input = new CreateUpdateEmployeeAndBookInput
            {
                CreateUpdateEmployeeInput = model.Employee,
                CreateUpdateEmployeeBookInput = model.EmployeeBook
            };

            _employeeAppService.CreateEmployeeAndBook(input);

            this.SetSuccessMessage(L("Message_EmployeeCreateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var employeeDto = _employeeAppService.GetEmployee(id);
            // The book is looked up by the loaded employee's Id.
            var employeeBookDto = _employeeAppService.GetEmployeeBook(employeeDto.Id);

            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Employee = ObjectMapper.Map<CreateUpdateEmployeeInput>(employeeDto),
                EmployeeBook = ObjectMapper.Map<CreateUpdateEmployeeBookInput>(employeeBookDto)
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // Only the employee gets the route id; the book's identity is whatever the form
            // posted.
            model.Employee.Id = id;

            var input = new CreateUpdateEmployeeAndBookInput
            {
                CreateUpdateEmployeeInput = model.Employee,
                CreateUpdateEmployeeBookInput = model.EmployeeBook
            };

            _employeeAppService.UpdateEmployeeAndBook(input);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        /// <summary>
        /// Reached at a fixed route and exempt from antiforgery checks; it binds a list of ids and
        /// reloads those employees so the GroupEdit view shows service data, not posted values.
        /// </summary>
        [HttpPost("employees/selected/edit")]
        [IgnoreAntiforgeryToken]
        public IActionResult GroupEditSelected(List<int> ids)
        {
            var getEmployeesInput = new GetEmployeesInput
            {
                EmployeeIds = ids
            };

            var employees = _employeeAppService.GetEmployees(getEmployeesInput);

            var model = new GroupEditViewModel
            {
                Employees = employees
            };

            return View("GroupEdit", model);
        }

        [HttpPost]
        public IActionResult GroupEdit(GroupEditViewModel model)
        {
            var input = model.UpdateEmployees;
            // The target ids come only from model.Employees, so the GroupEdit form must post that
            // list back; the changes themselves come from UpdateEmployees.
            input.EmployeeIds = model.Employees.Select(e => e.Id).ToList();

            _employeeAppService.UpdateEmployees(input);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Download()
        {
            var model = new DownloadViewModel();

            return View(model);
        }

        [HttpPost]
        public IActionResult Download(DownloadViewModel model)
        {
            // The device id and download options come from the form.
            var input = new DownloadEmployeesInput
            {
                DeviceId = model.DeviceId,
                EmployeeDownloadOptions = model.DownloadOptions
            };

            _employeeAppService.DownloadEmployees(input);

            this.SetSuccessMessage(L("Message_DownloadSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Upload(int? id)
        {
            // The optional id goes to the service as the single-employee filter; null leaves that
            // filter empty.
            var getEmployeesInput = new GetEmployeesInput
            {
                EmployeeId = id
            };

            var employees = _employeeAppService.GetEmployees(getEmployeesInput);

            var model = new UploadViewModel
            {
                Employees = employees
            };

            return View(model);
        }

        [HttpPost("employees/selected/upload")]
        [IgnoreAntiforgeryToken]
        public IActionResult UploadSelected(List<EmployeeDto> selectedEmployees)
        {
            // Only the Ids of the posted employees are used; the rest of each posted object is
            // ignored, and the employees are reloaded from the service.
            var ids = selectedEmployees
                .Select(e => e.Id)
                .ToList();

            var getEmployeesInput = new GetEmployeesInput
            {
                EmployeeIds = ids
            };

            var employees = _employeeAppService.GetEmployees(getEmployeesInput);

            var model = new UploadViewModel
            {
                Employees = employees
            };

            // The Upload view is named explicitly because this action's name differs from it.
            return View(nameof(Upload), model);
        }

        [HttpPost]
        public IActionResult Upload(UploadViewModel model)
        {
            // Sends the device id, the ids of the employees listed in the form and the chosen
            // upload options in one call.
            var input = new UploadEmployeesInput
            {
                DeviceId = model.DeviceId,
                EmployeeIds = model.Employees.Select(e => e.Id).ToList(),
                EmployeeUploadOptions = model.UploadOptions
            };

            _employeeAppService.UploadEmployees(input);

            this.SetSuccessMessage(L("Message_UploadSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Delete(int? id)
        {
            var getEmployeesInput = new GetEmployeesInput
            {
                EmployeeId = id
            };

            var employees = _employeeAppService.GetEmployees(getEmployeesInput);

            var model = new DeleteViewModel
            {
                Employees = employees
            };

            return View(model);
        }

        [HttpPost("employees/selected/delete")]
        [IgnoreAntiforgeryToken]
        public IActionResult DeleteSelected(List<EmployeeDto> selectedEmployees)
        {
            // As in UploadSelected, only the posted Ids count, and the list is reloaded before the
            // Delete view is shown.
            var ids = selectedEmployees
                .Select(e => e.Id)
                .ToList();

            var getEmployeesInput = new GetEmployeesInput
            {
                EmployeeIds = ids
            };

            var employees = _employeeAppService.GetEmployees(getEmployeesInput);

            var model = new DeleteViewModel
            {
                Employees = employees
            };

            return View(nameof(Delete), model);
        }

        [HttpPost]
        public IActionResult Delete(DeleteViewModel model)
        {
            // The device id and delete options go with the employee ids in one call.
            var input = new DeleteEmployeesInput
            {
                DeviceId = model.DeviceId,
                DeleteEmployeeOptions = model.EmployeeDeleteOptions,
                EmployeeIds = model.Employees.Select(e => e.Id).ToList()
            };

            _employeeAppService.DeleteEmployees(input);

            this.SetSuccessMessage(L("Message_EmployeesDeleteSuccess"));

            return RedirectToAction(nameof(Index));
        }
    }
}
