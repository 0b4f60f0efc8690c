/*
 * Stores one fingerprint template for an employee in the AppFingerprints table, with its algorithm
 * version and device model.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Employees;

namespace IXDELOR.ERV.Fingerprints
{
    [Table("AppFingerprints")]
    public class Fingerprint : Entity
    {
        public int Number { get; set; }

        /// <summary>
        /// A non-nullable id, so every fingerprint row must reference an employee.
        /// </summary>
        public int EmployeeId { get; set; }

        public string Template { get; set; }

        public string AlgorithmVersion { get; set; }

        public DeviceModel DeviceModel { get; set; }

        public Employee Employee { get; set; }
    }
}
