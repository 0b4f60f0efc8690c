/*
 * Formats count and capacity pairs from a device information DTO as text. Each public getter
 * passes one pair (users, fingerprints, faces or records) to a single shared formatter. Because
 * every read goes through ?., a null DTO yields empty strings.
 */
using IXDELOR.ERV.Devices.Dtos;

namespace IXDELOR.ERV.Web.Models.Devices
{
    public class InfoViewModel
    {
        public DeviceInformationDto DeviceInformationDto { get; set; }

        public string GetUserCountInfo()
        {
            return GetCountCapacityInfo(DeviceInformationDto?.UserCount, DeviceInformationDto?.UserCapacity);
        }

        public string GetFingerprintCountInfo()
        {
            return GetCountCapacityInfo(DeviceInformationDto?.FingerprintCount, DeviceInformationDto?.FingerprintCapacity);
        }

        public string GetFaceCountInfo()
        {
            return GetCountCapacityInfo(DeviceInformationDto?.FaceCount, DeviceInformationDto?.FaceCapacity);
        }

        public string GetRecordCountInfo()
        {
            return GetCountCapacityInfo(DeviceInformationDto?.RecordCount, DeviceInformationDto?.RecordCapacity);
        }

        /// <summary>
        /// Appends the count, then " / capacity", and skips whichever is null. For example, 5 and
        /// 100 give "5 / 100", null and 100 give " / 100" with a leading space, and two nulls give
        /// an empty string.
        /// </summary>
        private string GetCountCapacityInfo(int? count, int? capacity)
        {
            string info = string.Empty;
            if (!string.IsNullOrEmpty(count?.ToString()))
            {
                info += count;
            }
            if (!string.IsNullOrEmpty(capacity?.ToString()))
            {
                info += $" / {capacity}";
            }

            return info;
        }
    }
}
