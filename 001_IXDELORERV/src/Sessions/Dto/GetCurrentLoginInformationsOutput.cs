namespace IXDELOR.ERV.Sessions.Dto
{
    /// <summary>
    /// The signed-in user and tenant (null when there is none) and the application's version.
    /// </summary>
    public class GetCurrentLoginInformationsOutput
    {
        public ApplicationInfoDto Application { get; set; }

        public UserLoginInfoDto User { get; set; }

        public TenantLoginInfoDto Tenant { get; set; }
    }
}
