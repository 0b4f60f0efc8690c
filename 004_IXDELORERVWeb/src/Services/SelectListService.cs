/*
 * Builds dropdown data for MVC views from three kinds of source: enums, a fixed yes/no pair, and
 * lists fetched from application services. Enum and fixed items are built as ExpandoObject
 * instances with Value and Text members, while service DTOs are read through their own property
 * names, such as Id and Name. Each list goes through the private CreateSelectList, which can add a
 * localized placeholder as the first entry. Display text is looked up in the "ERV" localization
 * source. A few methods skip the select list and return the service DTO lists unchanged.
 */
using Abp.Localization;
using Microsoft.AspNetCore.Mvc.Rendering;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.AttendanceStatuses.Dtos;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Roles;
using IXDELOR.ERV.Enums;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.ApplicationSettings;
using IXDELOR.ERV.ApplicationSettings.Dtos;
using IXDELOR.ERV.Users;
using IXDELOR.ERV.Common.Extensions;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Companies;

namespace IXDELOR.ERV.Web.Services
{
    /// <summary>
    /// Holds no state beyond the injected services, so every call builds a new list from the
    /// current service data.
    /// </summary>
    public class SelectListService : ISelectListService
    {
        public SelectListService(
            ILocalizationManager localizationManager,
            IAttendanceStatusAppService attendanceStatusAppService,
            IDeviceAppService deviceAppService,
            IShiftAppService shiftAppService,
            IDepartmentAppService departmentAppService,
            IEmployeeAppService employeeAppService,
            IRoleAppService roleAppService,
            IApplicationSettingsService applicationSettingsService,
            IUserAppService userAppService,
            ICompanyAppService companyAppService
            )
        {
            // The services are only stored here; nothing is fetched until one of the list methods
            // is called.
            _localizationManager = localizationManager;
            _attendanceStatusAppService = attendanceStatusAppService;
            _deviceAppService = deviceAppService;
            _shiftAppService = shiftAppService;
            _departmentAppService = departmentAppService;
            _employeeAppService = employeeAppService;
            _roleAppService = roleAppService;
            _applicationSettingsService = applicationSettingsService;
            _userAppService = userAppService;
            _companyAppService = companyAppService;
        }

        readonly ILocalizationManager _localizationManager;
        readonly IAttendanceStatusAppService _attendanceStatusAppService;
        private readonly IDeviceAppService _deviceAppService;
        readonly IShiftAppService _shiftAppService;
        readonly IDepartmentAppService _departmentAppService;
        private readonly IEmployeeAppService _employeeAppService;
        readonly IRoleAppService _roleAppService;
        private readonly IApplicationSettingsService _applicationSettingsService;
        private readonly IUserAppService _userAppService;
        readonly ICompanyAppService _companyAppService;

        /// <summary>
        /// Unlike the other enum lists, the text is the enum description as it stands, with no
        /// localization lookup. The value is the enum's integer.
        /// </summary>
        public SelectList GetDeviceModels(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            foreach (DeviceModel deviceModel in Enum.GetValues(typeof(DeviceModel)))
            {
                dynamic attendanceStatusModel = new ExpandoObject();
                attendanceStatusModel.Value = (int)deviceModel;
                attendanceStatusModel.Text = deviceModel.GetDescription();
                list.Add(attendanceStatusModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }
        public SelectList GetAttendanceStatuses(bool includeSelectValue = false)
        {
            // The DTOs from the service are changed in place: a localized name replaces Name only
            // when the lookup result contains no "[" character.
            var list = _attendanceStatusAppService.GetAttendanceStatuses(new GetAttendanceStatusesInput());
            foreach (var item in list)
            {
                var text = _localizationManager.GetString("ERV", item.Name);
                // A result with a bracket keeps the stored name. For example, a lookup returning
                // "[Late]" leaves Name as it was, while "Retard" replaces it.
                if (!text.Contains("["))
                {
                    item.Name = text;
                }
            }
            return CreateSelectList(list, "Id", "Name", includeSelectValue);
        }
        /// <summary>
        /// Passes straight through to the device service and returns its list, with no select list
        /// wrapping.
        /// </summary>
        public List<DeviceModelAttendanceStatusDto> GetDeviceModelAttendanceStatuses(DeviceModel deviceModel)
        {
            return _deviceAppService.GetDeviceModelAttendanceStatuses(deviceModel);
        }
        /// <summary>
        /// This is the only method that forwards a selected value. It must be "true" or "false",
        /// since those strings are the item values.
        /// </summary>
        public SelectList GetYesNoValues(bool includeSelectValue = false, string selectedValue = null)
        {
            dynamic falseItem = new ExpandoObject();
            falseItem.Value = "false";
            falseItem.Text = _localizationManager.GetString("ERV", "No");

            dynamic trueItem = new ExpandoObject();
            trueItem.Value = "true";
            trueItem.Text = _localizationManager.GetString("ERV", "Yes");

            List<dynamic> list;
            // The order is fixed, with No listed before Yes.
            list = new List<dynamic> { falseItem, trueItem };

            return CreateSelectList(list, "Value", "Text", includeSelectValue, selectedValue);
        }
        public SelectList GetShiftsSelectList(bool includeSelectValue = false)
        {
            var shifts = _shiftAppService.GetShifts(new GetShiftsInput());
            return CreateSelectList(shifts, "Id", "Name", includeSelectValue);
        }
        /// <summary>
        /// Returns the same shift query as GetShiftsSelectList as raw DTOs, for callers that need
        /// more than Id and Name.
        /// </summary>
        public List<ShiftDto> GetShifts()
        {
            var shifts = _shiftAppService.GetShifts(new GetShiftsInput());
            return shifts;
        }
        public SelectList GetShiftGroupSelectList(bool includeSelectValue = false)
        {
            var shifts = _shiftAppService.GetShiftGroupList(new GetShiftGroupListInput());
            return CreateSelectList(shifts, "Id", "Name", includeSelectValue);
        }
        public SelectList GetDepartmentsSelectList(bool includeSelectValue = false)
        {
            var departments = _departmentAppService.GetDepartments(new GetDepartmentsInput());
            return CreateSelectList(departments, "Id", "Name", includeSelectValue);
        }
        public List<DepartmentDto> GetDepartments()
        {
            var departments = _departmentAppService.GetDepartments(new GetDepartmentsInput());
            return departments;
        }

        /// <summary>
        /// The value is the enum's integer. The text is the enum description used as a localization
        /// key, so every description needs a matching "ERV" entry.
        /// </summary>
        public SelectList GetSexs(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            foreach (Sex sex in Enum.GetValues(typeof(Sex)))
            {
                dynamic heardAboutUsModel = new ExpandoObject();
                heardAboutUsModel.Value = (int)sex;
                heardAboutUsModel.Text = _localizationManager.GetString("ERV", sex.GetDescription());
                list.Add(heardAboutUsModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }

        public SelectList GetDevices(bool includeSelectValue = false)
        {
            var devices = _deviceAppService.GetDevices(new GetDevicesInput());
            return CreateSelectList(devices, "Id", "Name", includeSelectValue);
        }

        public SelectList GetEmployees(bool includeSelectValue = false)
        {
            var employees = _employeeAppService.GetEmployees(new GetEmployeesInput());
            // The display text comes from the employee DTO's NameAndSurname property instead of
            // Name.
            return CreateSelectList(employees, "Id", "NameAndSurname", includeSelectValue);
        }

        /// <summary>
        /// Follows the same pattern as GetSexs: the integer value comes from the enum, and the
        /// localized text comes from its description.
        /// </summary>
        public SelectList GetEmployeeDownloadOptions(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            foreach (EmployeeDownloadOption employeeDownloadOption in Enum.GetValues(typeof(EmployeeDownloadOption)))
            {
                dynamic employeeDownloadModel = new ExpandoObject();
                employeeDownloadModel.Value = (int)employeeDownloadOption;
                employeeDownloadModel.Text = _localizationManager.GetString("ERV", employeeDownloadOption.GetDescription());
                list.Add(employeeDownloadModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }

        public SelectList GetEmployeeUploadOptions(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            foreach (EmployeeUploadOption employeeUploadOption in Enum.GetValues(typeof(EmployeeUploadOption)))
            {
                dynamic employeeUploadModel = new ExpandoObject();
                employeeUploadModel.Value = (int)employeeUploadOption;
                employeeUploadModel.Text = _localizationManager.GetString("ERV", employeeUploadOption.GetDescription());
                list.Add(employeeUploadModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }

        /// <summary>
        /// Covers the EmployeeDeleteOption enum and uses the same integer-value and
        /// localized-description scheme as the upload and download options.
        /// </summary>
        public SelectList GetEmployeeDeleteOptions(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            foreach (EmployeeDeleteOption item in Enum.GetValues(typeof(EmployeeDeleteOption)))
            {
                dynamic employeeUploadModel = new ExpandoObject();
                employeeUploadModel.Value = (int)item;
                employeeUploadModel.Text = _localizationManager.GetString("ERV", item.GetDescription());
                list.Add(employeeUploadModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }

        public SelectList GetShiftTypes(bool includeSelectValue = false)
        {
            var list = new List<dynamic>();
            // Iterates ShiftType.AllShiftTypes instead of Enum.GetValues, so the list holds
            // exactly what that collection contains.
            foreach (ShiftType shiftType in ShiftType.AllShiftTypes)
            {
                dynamic attendanceStatusModel = new ExpandoObject();
                attendanceStatusModel.Value = shiftType.Value;
                // The localization key is "ShiftType" followed by the type's Name. For example, a
                // Name of "Fixed" looks up "ShiftTypeFixed".
                attendanceStatusModel.Text = _localizationManager.GetString("ERV", "ShiftType" + shiftType.Name);
                list.Add(attendanceStatusModel);
            }
            return CreateSelectList(list, "Value", "Text", includeSelectValue);
        }

        public List<RoleDto> GetRoles()
        {
            // Calls an async method and blocks on Result; the one page asked for holds every role.
            var roles = _roleAppService.GetAllAsync(new PagedResultRequestDto { MaxResultCount = int.MaxValue });
            return roles.Result.Items.ToList();
        }

        /// <summary>
        /// Returns the features from the application settings service unchanged.
        /// </summary>
        public List<FeatureDto> GetFeatureDtos()
        {
            List<FeatureDto> features = _applicationSettingsService.GetFeatures();
            return features;
        }

        public SelectList GetUsersSelectList(bool includeSelectValue = false)
        {
            // Only the Items of the service's result are used, and each user is shown by UserName.
            var users = _userAppService.GetUsers(new Users.Dto.GetUsersInput()).Items;
            return CreateSelectList(users, "Id", "UserName", includeSelectValue);
        }

        /// <summary>
        /// Shared by every select list method: valueField and textField name the properties read
        /// from each object, and selectedValue marks the item whose value matches it.
        /// </summary>
        private SelectList CreateSelectList(IEnumerable<object> objects, string valueField, string textField, bool includeSelectValue = false, string selectedValue = null)
        {
            // Enumerating a SelectList yields SelectListItem objects. Turning them into a list
            // allows the placeholder to be inserted at the front.
            var selectList = new SelectList(objects, valueField, textField, selectedValue).ToList();

            if (includeSelectValue)
            {
                // The placeholder goes at index 0 so it shows first. It uses the localized
                // "DropdownSelect" text.
                selectList.Insert(0, new SelectListItem()
                {
                    Value = string.Empty,
                    Text = _localizationManager.GetString("ERV", "DropdownSelect")
                });
            }

            // The items are wrapped again using "Value" and "Text", the SelectListItem property
            // names. selectedValue is passed again so selection applies to the rebuilt list.
            return new SelectList(selectList, "Value", "Text", selectedValue);
        }

        public SelectList GetCompaniesSelectList(bool includeSelectValue = false)
        {
            // Companies are listed by Id and Name, in the same way as departments and devices.
            var companys = _companyAppService.GetCompanies(new Companies.Dtos.GetCompaniesInput());
            return CreateSelectList(companys, "Id", "Name", includeSelectValue);
        }
    }
}
