/*
 * Gives departments the same create, read, update and delete operations, with one repository
 * behind them and AutoMapper converting between Department, DepartmentDto and the input type.
 * GetDepartments takes no filter and returns every row unsorted.
 */
using System.Collections.Generic;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Departments.Dtos;

namespace IXDELOR.ERV.Departments
{
    public class DepartmentAppService : ERVAppServiceBase, IDepartmentAppService
    {
        private readonly IRepository<Department> _departmentRepository;

        public DepartmentAppService(IRepository<Department> departmentRepository)
        {
            _departmentRepository = departmentRepository;
        }

        public List<DepartmentDto> GetDepartments(GetDepartmentsInput input)
        {
            return ObjectMapper.Map<List<DepartmentDto>>(_departmentRepository.GetAllList());
        }

        public DepartmentDto GetDepartment(int id)
        {
            return ObjectMapper.Map<DepartmentDto>(_departmentRepository.Get(id));
        }

        public void Create(CreateUpdateDepartmentInput input)
        {
            _departmentRepository.Insert(ObjectMapper.Map<Department>(input));
        }

        public void Update(CreateUpdateDepartmentInput input)
        {
            // A missing id makes Get throw. Otherwise the input is mapped onto the loaded entity,
            // and the ambient unit of work persists it when the call ends.
            var department = _departmentRepository.Get(input.Id);
            ObjectMapper.Map(input, department);
        }

        public void Delete(int id)
        {
            _departmentRepository.Delete(id);
        }
    }
}
