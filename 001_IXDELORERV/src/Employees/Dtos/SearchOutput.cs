/*
 * One row of employee search results, mapped from Employee. It carries the names of the related
 * company, department, shift and shift group rather than their ids, plus a schedule string.
 */
using Abp.AutoMapper;

namespace IXDELOR.ERV.Employees.Dtos
{
    [AutoMapFrom(typeof(Employee))]
    public class SearchOutput : Abp.Application.Services.Dto.EntityDto
    {
        public int Number { get; set; }

        public string NameAndSurname { get; set; }

        public string CompanyName { get; set; }

        public bool IsDeviceAdministrator { get; set; }

        public string DepartmentName { get; set; }

        public string ShiftName { get; set; }

        public string ShiftGroupName { get; set; }
        public string Schedule { get; set; }
    }
}
