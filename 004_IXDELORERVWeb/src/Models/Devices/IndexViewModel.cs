/*
 * Wraps a device list that is given once at construction. Builds a device's small thumbnail path
 * from the description text of its model.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Devices.Dtos;

namespace IXDELOR.ERV.Web.Models.Devices
{
    public class IndexViewModel
    {
        public List<DeviceDto> Devices { get; }

        public IndexViewModel(List<DeviceDto> devices)
        {
            this.Devices = devices;
        }

        /// <summary>
        /// Lower-cases the GetDescription text of the device's model and places it between /images/
        /// and _small.jpg. Passing a null device throws.
        /// </summary>
        public string ResolveDevicePictureUrl(DeviceDto device)
        {
            string deviceModel = device.DeviceModel.GetDescription();

            string pictureUrl = $"/images/{deviceModel.ToLower()}_small.jpg";

            return pictureUrl;
        }
    }
}
