using System.ComponentModel;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// Terminal make; the description names the model's pictures (/images/zkteco_small.jpg).
    /// </summary>
    public enum DeviceModel
    {
        [Description("ZKTeco")]
        ZKTeco = 1
    }
}
