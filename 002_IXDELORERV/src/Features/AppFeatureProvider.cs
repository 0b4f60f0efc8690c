/*
 * Registers two ABP features, MaxEmployeeCount and MaxDeviceCount, whose names match the
 * AppLicense properties.
 */
using Abp.Application.Features;

namespace IXDELOR.ERV.Features
{
    public class AppFeatureProvider : FeatureProvider
    {
        public override void SetFeatures(IFeatureDefinitionContext context)
        {
            // FeatureScopes.All lets the value be set per edition and per tenant, and the default
            // applies where neither sets it.
            context
                .Create(
                    name: "MaxEmployeeCount",
                    defaultValue: "hegU5F8Ni2Pdu3ZaCyAGQA==",
                    scope: FeatureScopes.All
                );

            context
                .Create(
                    name: "MaxDeviceCount",
                    defaultValue: "JC7ZXPsrqp7P/HrKjSiyHA==",
                    scope: FeatureScopes.All
                );
        }
    }
}
