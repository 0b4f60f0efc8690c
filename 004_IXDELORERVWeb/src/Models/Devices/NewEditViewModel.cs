/*
 * Carries a device create-or-update input with an update flag, and builds the large picture path
 * for the device's model.
 */
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Devices.Dtos;

namespace IXDELOR.ERV.Web.Models.Devices
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateDeviceInput Device { get; set; }

        /// <summary>
        /// Follows the same path rule as the device list's small image but ends in _big.jpg. Device
        /// must be set before this is called.
        /// </summary>
        public string ResolveDevicePictureUrl()
        {
            string deviceModel = Device.DeviceModel.GetDescription();

            string pictureUrl = $"/images/{deviceModel.ToLower()}_big.jpg";

            return pictureUrl;
        }
    }
}
