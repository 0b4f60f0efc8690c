/*
 * Bundles an employee's core record and book details into one create-or-update request.
 */
namespace IXDELOR.ERV.Employees.Dtos
{
    public class CreateUpdateEmployeeAndBookInput
    {
        public CreateUpdateEmployeeInput CreateUpdateEmployeeInput { get; set; }

        public CreateUpdateEmployeeBookInput CreateUpdateEmployeeBookInput { get; set; }
    }
}
