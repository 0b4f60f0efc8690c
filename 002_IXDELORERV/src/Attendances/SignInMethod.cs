namespace IXDELOR.ERV.Attendances
{
    /// <summary>
    /// How an employee identified at the terminal; the numbers are the terminal's verify modes.
    /// </summary>
    public enum SignInMethod
    {
        Password = 0,
        Fingerprint = 1,
        Card = 2,
        Face = 15
    }
}
