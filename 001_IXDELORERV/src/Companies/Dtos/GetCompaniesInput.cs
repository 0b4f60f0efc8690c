namespace IXDELOR.ERV.Companies.Dtos
{
    /// <summary>
    /// Takes no filters; the listing returns every company.
    /// </summary>
    public class GetCompaniesInput
    {
    }
}
