using System;

namespace IXDELOR.ERV.Devices.Clients.Exceptions
{
    /// <summary>
    /// Thrown when a device client cannot connect to its terminal.
    /// </summary>
    public class DeviceConnectionException : Exception
    {
    }
}
