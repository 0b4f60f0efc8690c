/*
 * Manages attendance devices for users holding the Pages.Devices permission: listing, a
 * create/edit form, delete, a command page and a device information page. The form carries one
 * attendance-status entry per status defined by the device model. New and Edit both build that
 * list in the order the service returns model statuses, so positions in the form line up with
 * model statuses. Create, update and delete redirect to Index with a localized success message.
 * ExecuteCommand and SynchronizeInfo answer in place with JSON or a view.
 */
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Devices;

using Abp.AspNetCore.Mvc.Authorization;

using Microsoft.AspNetCore.Mvc;
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize("Pages.Devices")]
    public class DevicesController : ERVControllerBase
    {
        private readonly IDeviceAppService _deviceAppService;
        private readonly IAttendanceStatusAppService _attendanceStatusAppService;

        public DevicesController(IDeviceAppService deviceAppService, IAttendanceStatusAppService attendanceStatusAppService)
        {
            _deviceAppService = deviceAppService;
            _attendanceStatusAppService = attendanceStatusAppService;
        }

        /// <summary>
        /// Query-string values bind to GetDevicesInput, so filters on the list page pass straight
        /// through to the service.
        /// </summary>
        public IActionResult Index(GetDevicesInput input)
        {
            var devices = _deviceAppService.GetDevices(input);

            var model = new IndexViewModel(devices);
            return View(model);
        }

        public IActionResult New()
        {
            // New devices always start as this model, and its statuses drive the default status
            // list built below.
            var deviceModel = DeviceModel.ZKTeco;

            var attendanceStatuses = _attendanceStatusAppService.GetAttendanceStatuses(new GetAttendanceStatusesInput());

            var modelStatuses = _deviceAppService.GetDeviceModelAttendanceStatuses(deviceModel);
            var deviceStatuses = new List<CreateUpdateDeviceAttendanceStatusInput>();

            foreach (var modelStatus in modelStatuses)
            {
                // Picks the attendance status whose Number equals the model status's default
                // number; when none matches, FirstOrDefault yields the default value of the Id
                // type. Example: model statuses with default numbers 0 and 1, and attendance
                // statuses numbered 0 and 1, give two entries holding those statuses' Ids in that
                // order.
                var id = attendanceStatuses
                    .Where(d => d.Number == modelStatus.DefaultAttendanceStatusNumber)
                    .Select(s => s.Id)
                    .FirstOrDefault();

                deviceStatuses.Add(new CreateUpdateDeviceAttendanceStatusInput
                {
                    AttendanceStatusId = id
                });
            }

            // Number comes from the service's first free number and Port gets a fixed default
            // value.
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Device = new CreateUpdateDeviceInput
                {
                    DeviceModel = deviceModel,
                    Number = _deviceAppService.GetFirstAvailableNumber(),
                    Port = 4370,
                    DeviceStatuses = deviceStatuses
                }
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            _deviceAppService.Create(model.Device);

            this.SetSuccessMessage(L("Message_DeviceCreateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id)
        {
            var device = _deviceAppService.GetDevice(id);
            var deviceStatuses = _deviceAppService.GetDeviceAttendanceStatuses(id);
            var modelStatuses = _deviceAppService.GetDeviceModelAttendanceStatuses(device.DeviceModel);

            var model = new NewEditViewModel
            {
                IsUpdate = true,
                Device = ObjectMapper.Map<CreateUpdateDeviceInput>(device)
            };

            // Replaces whatever list the mapping produced, so the form lists exactly one entry per
            // model status.
            model.Device.DeviceStatuses = new List<CreateUpdateDeviceAttendanceStatusInput>();

            foreach (var modelStatus in modelStatuses)
            {
                // Matches a saved device status to the model status by
                // DeviceModelAttendanceStatusId; a model status with no saved entry gets a blank
                // input, which keeps the list aligned with modelStatuses.
                var deviceStatus = deviceStatuses.FirstOrDefault(d => d.DeviceModelAttendanceStatusId == modelStatus.Id);

                model.Device.DeviceStatuses.Add(deviceStatus == null
                    ? new CreateUpdateDeviceAttendanceStatusInput()
                    : ObjectMapper.Map<CreateUpdateDeviceAttendanceStatusInput>(deviceStatus));
            }

            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overwrites any posted Id, so the update targets the device in the
            // address.
            model.Device.Id = id;
            _deviceAppService.Update(model.Device);
            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public IActionResult Delete(int id)
        {
            _deviceAppService.Delete(id);
            this.SetSuccessMessage(L("Message_DeviceDeleteSuccess"));

            return RedirectToAction(nameof(Index));
        }

        public IActionResult Manage(int id)
        {
            // The id is passed straight through; the service decides which commands it returns.
            var commandStatuses = _deviceAppService.GetDeviceModelCommands(id);
            var model = new ManageViewModel(commandStatuses);

            return View(model);
        }

        [HttpPost]
        public JsonResult ExecuteCommand([FromBody]ExecuteCommandInput input)
        {
            // [FromBody] binds the JSON request body; the empty JSON string returned only signals
            // that the call finished without throwing.
            _deviceAppService.ExecuteCommand(input);

            return Json("");
        }

        public IActionResult Info(int id)
        {
            var dto = _deviceAppService.GetDeviceInformation(id);
            var model = new InfoViewModel
            {
                DeviceInformationDto = dto
            };

            return View(model);
        }

        [HttpPost]
        public IActionResult SynchronizeInfo(int id)
        {
            // Unlike Info, this asks the service to synchronize the information and renders only
            // the _DeviceInfo view with the result rather than the full Info page.
            var dto = _deviceAppService.SynchronizeDeviceInformation(id);
            var model = new InfoViewModel
            {
                DeviceInformationDto = dto
            };

            return View("_DeviceInfo", model);
        }
    }
}
