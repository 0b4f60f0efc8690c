/*
 * Wraps the list of feature DTOs that the settings query returns.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.ApplicationSettings.Dtos
{
    public class GetApplicationSettingsOutput
    {
        public List<FeatureDto> Features { get; set; }
    }
}
