/*
 * Holds an employee input, an employee book input and an update flag.
 */
using IXDELOR.ERV.Employees.Dtos;

namespace IXDELOR.ERV.Web.Models.Employees
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateEmployeeInput Employee { get; set; }

        public CreateUpdateEmployeeBookInput EmployeeBook { get; set; }
    }
}
