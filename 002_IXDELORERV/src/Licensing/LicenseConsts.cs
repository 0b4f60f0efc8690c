/*
 * Holds the application name that AppLicense assigns to AppName.
 */
namespace IXDELOR.ERV.Licensing
{
    public static class LicenseConsts
    {
        public static string AppName = "KBZERV";
    }
}
