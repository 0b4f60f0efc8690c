using System.ComponentModel;

namespace IXDELOR.ERV.Enums
{
    /// <summary>
    /// The descriptions are localization keys.
    /// </summary>
    public enum Sex
    {
        [Description("Sex_Male")]
        Male = 1,

        [Description("Sex_Female")]
        Female = 2
    }
}
