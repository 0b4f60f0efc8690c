/*
 * Holds the licensed employee and device limits, serialized to XML, and adds a check on the
 * license type. A Single license is valid only when its UID matches the one generated for this
 * installation. A Volume license always passes, and any other type fails.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace IXDELOR.ERV.Licensing
{
    public class AppLicense : LicenseBase
    {
        [DisplayName("Broj zaposlenika")]
        [Category("License Options")]
        [XmlElement("MaxEmployeeCount")]
        [ShowInLicenseInfo(true, "Maksimalni broj zaposlenika koji je moguće definirati unutar aplikacije", ShowInLicenseInfoAttribute.FormatType.String)]
        public int MaxEmployeeCount { get; set; }

        [DisplayName("Broj uređaja")]
        [Category("License Options")]
        [XmlElement("MaxDeviceCount")]
        [ShowInLicenseInfo(true, "Maksimalni broj uređaja koji je moguće definirati unutar aplikacije", ShowInLicenseInfoAttribute.FormatType.String)]
        public int MaxDeviceCount { get; set; }

        /// <summary>
        /// AppName carries XmlIgnore and is not read from the license file, so the constructor sets
        /// it. The value is needed before GenerateUID runs.
        /// </summary>
        public AppLicense()
        {
            AppName = LicenseConsts.AppName;
        }

        public override LicenseStatus DoExtraValidation(out string validationMsg)
        {
            // The out parameter must be assigned on every path, so a valid result returns an empty
            // message.
            validationMsg = string.Empty;

            switch (Type)
            {
                case LicenseType.Single:
                    // For example, if the stored UID differs from the value GenerateUID computes
                    // from AppName, the method returns Invalid.
                    if (UID != LicenseHandler.GenerateUID(AppName))
                    {
                        validationMsg = "The license is NOT for this copy!";
                        return LicenseStatus.Invalid;
                    }
                    break;
                // Volume licenses skip the UID check and are valid on any installation.
                case LicenseType.Volume:
                    break;
                // Any other Type value, such as an undefined number read from the XML, makes the
                // license invalid.
                default:
                    validationMsg = "Invalid license";
                    return LicenseStatus.Invalid;
            }

            return LicenseStatus.Valid;
        }
    }
}
