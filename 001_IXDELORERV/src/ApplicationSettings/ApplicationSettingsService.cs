/*
 * Reads, upgrades and imports the tenant's feature limits, which the tenant feature table stores
 * encrypted with SimpleStringCipher. GetFeatureDtos decrypts every row and serves both
 * GetApplicationSettings, which wraps the list, and GetFeatures, which returns it as is.
 * GenerateUpgradeFile checks requested values against the stored ones and packs them into an
 * encrypted license stream. ProcessUpgradeFile verifies an uploaded license and writes its
 * employee and device limits back, encrypted again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Abp.Application.Features;
using Abp.Domain.Repositories;
using Abp.Extensions;
using Abp.MultiTenancy;
using Abp.Runtime.Security;
using Abp.UI;
using IXDELOR.ERV.ApplicationSettings.Dtos;
using IXDELOR.ERV.Licensing;
using Newtonsoft.Json;

namespace IXDELOR.ERV.ApplicationSettings
{
    public class ApplicationSettingsService : ERVAppServiceBase, IApplicationSettingsService
    {
        private readonly IRepository<EditionFeatureSetting, long> _editionFeatureRepository;
        private readonly IRepository<TenantFeatureSetting, long> _tenantFeatureRepository;

        public ApplicationSettingsService(IRepository<EditionFeatureSetting, long> editionFeatureRepository,
            IRepository<TenantFeatureSetting, long> tenantFeatureRepository)
        {
            _editionFeatureRepository = editionFeatureRepository;
            _tenantFeatureRepository = tenantFeatureRepository;
        }

        public GetApplicationSettingsOutput GetApplicationSettings()
        {
            var features = GetFeatureDtos();

            return new GetApplicationSettingsOutput
            {
                Features = features
            };
        }

        public List<FeatureDto> GetFeatures()
        {
            return GetFeatureDtos();
        }

        public GenerateFeatureUpgradeFileOutput GenerateUpgradeFile(List<FeatureDto> features)
        {
            // A new UID and a Standard license stamped with local time form the base, and the loop
            // below fills in its feature properties.
            var uid = LicenseHandler.GenerateUID(LicenseConsts.AppName);
            var license = new AppLicense
            {
                UID = uid,
                Type = LicenseType.Standard,
                CreateDateTime = DateTime.Now
            };

            var licenseType = typeof(AppLicense);
            var dbFeatures = _tenantFeatureRepository.GetAllList();

            var incrementedValuesCount = 0;

            // Each requested feature must match a stored row by Id and may not fall below its
            // current value. For example, with stored limits of 50 employees and 5 devices, a
            // request for 100 and 5 raises one value, so the license gets 100 and 5; a request for
            // 40 employees throws the lower-value error.
            foreach (var feature in features)
            {
                // A value that is not a whole number makes this conversion throw.
                var value = feature.Value.To<int>();

                // First throws when no stored row has the requested Id.
                var dbFeature = dbFeatures.First(e => e.Id == feature.Id);
                var localizedFeatureName = L("Feature_" + dbFeature.Name);
                var currentValue = SimpleStringCipher.Instance.Decrypt(dbFeature.Value).To<int>();

                if (value < currentValue)
                    throw new UserFriendlyException(L("Error"),
                        L("Feature_Validation_LowerValue", localizedFeatureName, currentValue));

                if (value > currentValue)
                    incrementedValuesCount++;

                // Needs a settable int property on AppLicense named exactly like the stored
                // feature; features left out of the input are not set here.
                licenseType.GetProperty(dbFeature.Name).SetValue(license, value);
            }

            // An empty list, or one that only repeats the current values, is rejected.
            if (incrementedValuesCount == 0)
                throw new UserFriendlyException(L("Error"), L("Feature_Validation_NoChanges"));

            var licenseText = JsonConvert.SerializeObject(license);
            var licenseTextBase64 = SimpleStringCipher.Instance.Encrypt(licenseText);
            var fileName = L("Feature_UpgradeFile_Name");
            // The encrypted JSON goes into a new stream whose position starts at zero.
            var stream = new MemoryStream(Encoding.ASCII.GetBytes(licenseTextBase64));

            return new GenerateFeatureUpgradeFileOutput
            {
                FileName = fileName,
                Stream = stream
            };
        }

        public void ProcessUpgradeFile(ProcessUpgradeFileInput input)
        {
            var base64 = Encoding.UTF8.GetString(input.Bytes);
            // If the embedded certificate resource is not found, an empty byte array is passed to
            // the license parser.
            var publicKeyFileStream =
                Assembly.GetAssembly(typeof(AppLicense)).GetManifestResourceStream("IXDELOR.ERV.Licensing.LicenseVerify.cer");

            byte[] publicKeyFileBytes;

            using (var memoryStream = new MemoryStream())
            {
                publicKeyFileStream?.CopyTo(memoryStream);
                publicKeyFileBytes = memoryStream.ToArray();
            }

            var license = (AppLicense)LicenseHandler.ParseLicenseFromBASE64String(typeof(AppLicense), base64,
                publicKeyFileBytes, out var licenseStatus, out _);

            // Only a Valid status changes data; any other status throws and leaves the stored
            // limits untouched.
            if (licenseStatus == LicenseStatus.Valid)
            {
                var dbFeatures = _tenantFeatureRepository.GetAllList();
                // First throws if either row is missing. No repository update is called, so saving
                // these values depends on the loaded entities being tracked by the current unit of
                // work.
                var maxEmployeeCountFeature = dbFeatures.First(e => e.Name == "MaxEmployeeCount");
                var maxDeviceCountFeature = dbFeatures.First(e => e.Name == "MaxDeviceCount");

                maxEmployeeCountFeature.Value =
                    SimpleStringCipher.Instance.Encrypt(license.MaxEmployeeCount.ToString());
                maxDeviceCountFeature.Value = SimpleStringCipher.Instance.Encrypt(license.MaxDeviceCount.ToString());
            }
            else
            {
                throw new UserFriendlyException(L("Error"), L("Feature_Validation_UpgradeFileInvalid"));
            }
        }

        private List<FeatureDto> GetFeatureDtos()
        {
            var dbFeatures = _tenantFeatureRepository.GetAllList();
            var featureDtos = new List<FeatureDto>();

            foreach (var feature in dbFeatures)
            {
                featureDtos.Add(new FeatureDto
                {
                    Id = feature.Id,
                    Name = feature.Name,
                    TranslatedName = L("Feature_" + feature.Name),
                    Value = SimpleStringCipher.Instance.Decrypt(feature.Value)
                });
            }

            return featureDtos;
        }
    }
}
