/*
 * Tenant availability states: Available is 1, InActive is 2 and NotFound is 3.
 */
namespace IXDELOR.ERV.Authorization.Accounts.Dto
{
    public enum TenantAvailabilityState
    {
        Available = 1,
        InActive,
        NotFound
    }
}
