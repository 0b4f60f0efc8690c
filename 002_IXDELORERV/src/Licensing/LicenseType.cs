using System.ComponentModel;

namespace IXDELOR.ERV.Licensing
{
    /// <summary>
    /// Single licenses are bound to one copy through its UID; Volume licenses are not. Standard is
    /// what an upgrade request asks for.
    /// </summary>
    public enum LicenseType
    {
        [Description("Single")]
        Single = 1,

        [Description("Volume")]
        Volume = 2,

        [Description("Standard")]
        Standard = 3
    }
}
