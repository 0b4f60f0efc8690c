namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// Commands a terminal may run. The later names are the same commands under the names the
    /// manage page uses.
    /// </summary>
    public enum DeviceModelCommand
    {
        SynchronizeTime = 1,
        OpenDoor = 2,
        Reset = 3,
        PowerOff = 4,
        Disable = 5,
        Enable = 6,
        ClearAllData = 7,
        ClearLogData = 8,

        SetTime = SynchronizeTime,
        Restart = Reset,
        Shutdown = PowerOff,
        DisableDevice = Disable
    }
}
