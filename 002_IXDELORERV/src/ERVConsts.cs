/*
 * Shared constants read by ERVCoreModule and ERVLocalizationConfigurer during startup
 * configuration.
 */
namespace IXDELOR.ERV
{
    public class ERVConsts
    {
        public const string LocalizationSourceName = "ERV";

        public const string ConnectionStringName = "Default";

        public const bool MultiTenancyEnabled = false;
    }
}
