/*
 * Defines the common license fields written to the XML file, the UID, type and creation time. It
 * leaves one validation step for each subclass to implement.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace IXDELOR.ERV.Licensing
{
    public abstract class LicenseBase
    {
        /// <summary>
        /// Excluded from XML and set only by a derived class, usually in its constructor.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        [ShowInLicenseInfo(false)]
        public string AppName { get; protected set; }

        [Browsable(false)]
        [XmlElement("UID")]
        [ShowInLicenseInfo(false)]
        public string UID { get; set; }

        [Browsable(false)]
        [XmlElement("Type")]
        [ShowInLicenseInfo(true, "Type", ShowInLicenseInfoAttribute.FormatType.EnumDescription)]
        public LicenseType Type { get; set; }

        [Browsable(false)]
        [XmlElement("CreateDateTime")]
        [ShowInLicenseInfo(true, "Creation Time", ShowInLicenseInfoAttribute.FormatType.DateTime)]
        public DateTime CreateDateTime { get; set; }

        /// <summary>
        /// Protected, so only derived types such as AppLicense can be created.
        /// </summary>
        protected LicenseBase() { }

        /// <summary>
        /// Returns the license status and sets the message on every path. A derived class decides
        /// what the UID and Type must satisfy.
        /// </summary>
        public abstract LicenseStatus DoExtraValidation(out string validationMsg);
    }
}
