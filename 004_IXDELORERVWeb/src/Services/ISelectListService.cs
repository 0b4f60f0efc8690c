/*
 * Contract for the lookup data that web forms bind to dropdowns. Most members return an MVC
 * SelectList covering device models, attendance statuses, shifts, shift groups, departments,
 * devices, employees, users, companies, or fixed option sets. A few return plain DTO lists
 * instead, for callers that need more than a value and a text.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.ApplicationSettings.Dtos;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Shifts.Dtos;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace IXDELOR.ERV.Web.Services
{
    public interface ISelectListService
    {
        SelectList GetDeviceModels(bool includeSelectValue = false);

        SelectList GetAttendanceStatuses(bool includeSelectValue = false);

        /// <summary>
        /// Unlike the other members, this one takes a device model and returns attendance status
        /// DTOs for that model.
        /// </summary>
        List<DeviceModelAttendanceStatusDto> GetDeviceModelAttendanceStatuses(DeviceModel deviceModel);

        /// <summary>
        /// This is the only member that takes a preselected value as well as the includeSelectValue
        /// flag.
        /// </summary>
        SelectList GetYesNoValues(bool includeSelectValue = false, string selectedValue = null);

        SelectList GetShiftsSelectList(bool includeSelectValue = false);

        List<ShiftDto> GetShifts();

        SelectList GetShiftGroupSelectList(bool includeSelectValue = false);

        SelectList GetDepartmentsSelectList(bool includeSelectValue = false);

        List<DepartmentDto> GetDepartments();

        SelectList GetSexs(bool includeSelectValue = false);

        SelectList GetDevices(bool includeSelectValue = false);

        SelectList GetEmployees(bool includeSelectValue = false);

        SelectList GetEmployeeDownloadOptions(bool includeSelectValue = false);

        SelectList GetEmployeeUploadOptions(bool includeSelectValue = false);

        SelectList GetEmployeeDeleteOptions(bool includeSelectValue = false);

        SelectList GetShiftTypes(bool includeSelectValue = false);

        List<RoleDto> GetRoles();

        List<FeatureDto> GetFeatureDtos();
        
        SelectList GetUsersSelectList(bool includeSelectValue = false);

        SelectList GetCompaniesSelectList(bool includeSelectValue = false);
    }
}
