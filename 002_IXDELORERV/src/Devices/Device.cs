using System;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;

namespace IXDELOR.ERV.Devices
{
    /// <summary>
    /// A terminal reached at IpAddress:Port; Number is also the machine number sent with each
    /// command.
    /// </summary>
    [Table("AppDevices")]
    public class Device : Entity, IHasCreationTime
    {
        public int Number { get; set; }

        public string Name { get; set; }

        public string IpAddress { get; set; }

        public int Port { get; set; }

        public DeviceModel DeviceModel { get; set; }

        public DateTime CreationTime { get; set; }
    }
}
