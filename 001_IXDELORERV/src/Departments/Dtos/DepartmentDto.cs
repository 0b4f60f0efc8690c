/*
 * Read model of a department: its id and name, mapped from Department.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Departments.Dtos
{
    [AutoMapFrom(typeof(Department))]
    public class DepartmentDto : EntityDto
    {
        public string Name { get; set; }
    }
}
