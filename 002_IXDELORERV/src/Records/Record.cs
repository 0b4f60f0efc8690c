/*
 * One attendance entry stored in AppRecords that links an employee to an attendance status,
 * optionally with a device and sign-in method. IsManual flags entries made by hand. Through
 * IFullAudited the entry carries creation, modification and deletion audit fields, and it is
 * soft-deleted.
 */
using Abp.Domain.Entities;
using Abp.Domain.Entities.Auditing;
using IXDELOR.ERV.Attendances;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Employees;
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace IXDELOR.ERV.Records
{
    [Table("AppRecords")]
    public class Record : Entity, IFullAudited
    {
        /// <summary>
        /// This is nullable, so an entry can exist without a device.
        /// </summary>
        public int? DeviceId { get; set; }
        public int EmployeeId { get; set; }
        public int AttendanceStatusId { get; set; }
        public SignInMethod? SignInMethod { get; set; }
        public bool IsManual { get; set; }

        public DateTime CreationTime { get; set; }
        public long? CreatorUserId { get; set; }
        public DateTime? LastModificationTime { get; set; }
        public long? LastModifierUserId { get; set; }
        /// <summary>
        /// ABP's soft-delete filter hides rows with this flag set from normal queries. A delete
        /// sets the flag and DeletionTime instead of removing the row.
        /// </summary>
        public bool IsDeleted { get; set; }
        public DateTime? DeletionTime { get; set; }
        public long? DeleterUserId { get; set; }

        public Device Device { get; set; }
        public Employee Employee { get; set; }
        public AttendanceStatus AttendanceStatus { get; set; }
    }
}
