/*
 * Declares the department service: list with input, read by id, create, update from one shared
 * input type, and delete by id.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Departments.Dtos;

namespace IXDELOR.ERV.Departments
{
    public interface IDepartmentAppService : IApplicationService
    {
        List<DepartmentDto> GetDepartments(GetDepartmentsInput input);

        DepartmentDto GetDepartment(int id);

        void Create(CreateUpdateDepartmentInput input);

        void Update(CreateUpdateDepartmentInput input);

        void Delete(int id);
    }
}
