/*
 * Pairs a department create-or-update input with a flag saying whether it is an update.
 */
using IXDELOR.ERV.Departments.Dtos;

namespace IXDELOR.ERV.Web.Models.Departments
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateDepartmentInput Department { get; set; }
    }
}
