namespace IXDELOR.ERV.Departments.Dtos
{
    /// <summary>
    /// Takes no filters; the listing returns every department.
    /// </summary>
    public class GetDepartmentsInput
    {
    }
}
