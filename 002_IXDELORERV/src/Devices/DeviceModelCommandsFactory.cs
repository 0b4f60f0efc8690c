/*
 * Maps a device model to the commands its client can run. ZKTeco gets six of the eight commands,
 * leaving out ClearAllData and ClearLogData, and any other model gets none.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// Lists the commands a device model's client can execute.
    /// </summary>
    public class DeviceModelCommandsFactory
    {
        private readonly DeviceModel _deviceModel;

        public DeviceModelCommandsFactory(DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }

        public List<DeviceModelCommand> GetSupportedCommands()
        {
            switch (_deviceModel)
            {
                case DeviceModel.ZKTeco:
                    // A new list is built on each call, so a caller may change it without
                    // affecting other callers.
                    return new List<DeviceModelCommand>
                    {
                        DeviceModelCommand.SynchronizeTime,
                        DeviceModelCommand.OpenDoor,
                        DeviceModelCommand.Reset,
                        DeviceModelCommand.PowerOff,
                        DeviceModelCommand.Disable,
                        DeviceModelCommand.Enable
                    };
                // Any other value, including one cast from an undefined number, supports nothing.
                default:
                    return new List<DeviceModelCommand>();
            }
        }
    }
}
