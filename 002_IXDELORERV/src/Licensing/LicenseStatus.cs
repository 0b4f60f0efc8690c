/*
 * The outcome of reading and validating a license; Undefined is its value before any check has
 * run.
 */
namespace IXDELOR.ERV.Licensing
{
    public enum LicenseStatus
    {
        Undefined = 0,
        Valid = 1,
        Invalid = 2,
        Cracked = 4
    }
}
