/*
 * Declares the employee service: search, list, reading an employee or an employee's book, and
 * finding the first available number. Other members create or update an employee together with its
 * book, update many employees at once, delete by id, and download, upload or delete employees
 * through their own inputs.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Devices.Dtos;
using IXDELOR.ERV.Employees.Dtos;

namespace IXDELOR.ERV.Employees
{
    public interface IEmployeeAppService : IApplicationService
    {
        List<SearchOutput> Search(SearchInput input);

        List<EmployeeDto> GetEmployees(GetEmployeesInput input);

        EmployeeDto GetEmployee(int id);

        EmployeeBookDto GetEmployeeBook(int employeeId);

        int GetFirstAvailableNumber();

        void CreateEmployeeAndBook(CreateUpdateEmployeeAndBookInput input);

        void UpdateEmployeeAndBook(CreateUpdateEmployeeAndBookInput input);

        void UpdateEmployees(UpdateEmployeesInput input);

        void Delete(int id);

        void DownloadEmployees(DownloadEmployeesInput input);

        void UploadEmployees(UploadEmployeesInput input);

        void DeleteEmployees(DeleteEmployeesInput input);
    }
}
