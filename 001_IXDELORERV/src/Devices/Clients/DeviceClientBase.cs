/*
 * Provides an abstract client for a physical device. Subclasses supply the connection handling and
 * each device operation, while ExecuteCommand wraps one command in a connect, run and disconnect
 * cycle. Device and IsConnected can only be set by this class or its subclasses.
 */
using IXDELOR.ERV.Devices.Dtos;
using System.Collections.Generic;

namespace IXDELOR.ERV.Devices.Clients
{
    public abstract class DeviceClientBase
    {
        public Device Device { get; protected set; }

        public bool IsConnected { get; protected set; }

        protected DeviceClientBase(Device device)
        {
            this.Device = device;
        }

        public abstract bool Connect();

        public abstract void Disconnect();

        /// <summary>
        /// Returns the result of the matching operation method. For example, if OpenDoor returns
        /// true, this returns true once Disconnect has run.
        /// </summary>
        public bool ExecuteCommand(DeviceModelCommand command)
        {
            this.Connect();

            var success = false;

            try
            {
                // A command value that matches no case runs nothing and leaves success false.
                switch (command)
                {
                    case DeviceModelCommand.SynchronizeTime: success = this.SynchronizeTime(); break;
                    case DeviceModelCommand.OpenDoor: success = this.OpenDoor(); break;
                    case DeviceModelCommand.Reset: success = this.Reset(); break;
                    case DeviceModelCommand.PowerOff: success = this.PowerOff(); break;
                    case DeviceModelCommand.Disable: success = this.Disable(); break;
                    case DeviceModelCommand.Enable: success = this.Enable(); break;
                }
            }
            finally
            {
                // This sits in finally so Disconnect runs even when an operation throws. In that
                // case the exception still propagates and no value is returned.
                this.Disconnect();
            }

            return success;
        }

        public abstract bool SynchronizeTime();

        public abstract bool OpenDoor();

        public abstract bool Reset();

        public abstract bool PowerOff();

        public abstract bool Disable();

        public abstract bool Enable();

        public abstract DeviceInformationDto GetDeviceInformation();

        public abstract IEnumerable<DeviceUserDto> GetUsers();

        public abstract bool UploadUsers(List<DeviceUserDto> users);

        public abstract bool DeleteUsers(List<int> userNumbers);

        public abstract IEnumerable<DeviceFingerprintDto> GetFingerprints();

        public abstract bool UploadFingerprints(List<DeviceFingerprintDto> fingerprints);

        public abstract IEnumerable<DeviceFaceDto> GetFaces();

        public abstract bool UploadFaces(List<DeviceFaceDto> faces);

        public abstract IEnumerable<DeviceRecordDto> DownloadRecords();
    }
}
