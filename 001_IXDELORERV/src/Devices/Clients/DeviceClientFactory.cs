/*
 * Maps a device's model to its concrete client. Only the ZKTeco model gets a client; any other
 * model yields null.
 */
namespace IXDELOR.ERV.Devices.Clients
{
    public class DeviceClientFactory
    {
        public DeviceClientBase Create(Device device)
        {
            DeviceClientBase client = null;

            switch (device.DeviceModel)
            {
                case DeviceModel.ZKTeco: client = new ZkemDeviceClient(device); break;              
            }

            return client;
        }
    }
}
