/*
 * Declares the application service that lists features, builds an upgrade file from requested
 * values, and imports an uploaded upgrade file.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.ApplicationSettings.Dtos;

namespace IXDELOR.ERV.ApplicationSettings
{
    public interface IApplicationSettingsService : IApplicationService
    {
        GetApplicationSettingsOutput GetApplicationSettings();

        List<FeatureDto> GetFeatures();

        GenerateFeatureUpgradeFileOutput GenerateUpgradeFile(List<FeatureDto> features);

        void ProcessUpgradeFile(ProcessUpgradeFileInput input);
    }
}
