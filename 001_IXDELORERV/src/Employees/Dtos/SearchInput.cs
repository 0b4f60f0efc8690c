/*
 * Search request type with no properties and an empty constructor.
 */
namespace IXDELOR.ERV.Employees.Dtos
{
    public class SearchInput
    {
        public SearchInput()
        {
        }
    }
}
