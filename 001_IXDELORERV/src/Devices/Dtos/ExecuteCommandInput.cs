/*
 * Device id plus a command id that the service casts to DeviceModelCommand.
 */
namespace IXDELOR.ERV.Devices.Dtos
{
    public class ExecuteCommandInput
    {
        public int DeviceId { get; set; }
        public int CommandId { get; set; }
    }
}
