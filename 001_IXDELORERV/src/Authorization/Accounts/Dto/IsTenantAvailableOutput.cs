/*
 * Reports the outcome of a tenant availability check: the tenant's state and a nullable tenant id.
 */
namespace IXDELOR.ERV.Authorization.Accounts.Dto
{
    public class IsTenantAvailableOutput
    {
        public TenantAvailabilityState State { get; set; }

        public int? TenantId { get; set; }
    }
}
