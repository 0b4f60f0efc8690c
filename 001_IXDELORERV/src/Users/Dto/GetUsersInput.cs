namespace IXDELOR.ERV.Users.Dto
{
    /// <summary>
    /// Takes no filters; the listing returns every user.
    /// </summary>
    public class GetUsersInput
    {
    }
}
