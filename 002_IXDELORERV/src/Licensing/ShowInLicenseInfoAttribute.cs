using System;

namespace IXDELOR.ERV.Licensing
{
    /// <summary>
    /// Marks a license property for the license information view: whether to show it, its caption
    /// and how to format its value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ShowInLicenseInfoAttribute : Attribute
    {
        public enum FormatType
        {
            String,
            Date,
            DateTime,
            EnumDescription
        }

        public bool ShowInLicenseInfo { get; }

        public string DisplayAs { get; }

        public FormatType DataFormatType { get; }

        public ShowInLicenseInfoAttribute(bool showInLicenseInfo, string displayAs = null, FormatType dataFormatType = FormatType.String)
        {
            ShowInLicenseInfo = showInLicenseInfo;
            DisplayAs = displayAs;
            DataFormatType = dataFormatType;
        }
    }
}
