namespace IXDELOR.ERV.Holidays.Dtos
{
    /// <summary>
    /// Takes no filters; the listing returns every holiday.
    /// </summary>
    public class GetHolidaysInput
    {
    }
}
