/*
 * Request type with no members; GetDevices accepts it but lists every device.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class GetDevicesInput
    {
    }
}
