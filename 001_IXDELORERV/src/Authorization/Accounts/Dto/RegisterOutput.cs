/*
 * Tells the caller whether the newly registered user may log in.
 */
namespace IXDELOR.ERV.Authorization.Accounts.Dto
{
    public class RegisterOutput
    {
        public bool CanLogin { get; set; }
    }
}
