/*
 * Holds a list of department DTOs, with no logic of its own.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Departments.Dtos;

namespace IXDELOR.ERV.Web.Models.Departments
{
    public class IndexViewModel
    {
        public List<DepartmentDto> Departments { get; set; }
    }
}
