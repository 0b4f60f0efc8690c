/*
 * Persists an employee as a row in the AppEmployees table, with ABP's Entity base supplying an int
 * Id and IHasCreationTime adding CreationTime. Its columns hold identity, device credentials,
 * contact data and status flags. Four nullable ids pair with the Company, Shift, ShiftGroup and
 * Department navigation properties, so an employee can exist without any of them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities.Auditing;
using IXDELOR.ERV.Companies;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Shifts;

namespace IXDELOR.ERV.Employees
{
    [Table("AppEmployees")]
    public class Employee : Abp.Domain.Entities.Entity, IHasCreationTime
    {
        public const int MaxNumberLength = 999;

        /// <summary>
        /// Maximum lengths for the matching text properties; this class has no attribute that
        /// enforces them.
        /// </summary>
        public const int MaxNameAndSurnameLength = 100;

        public const int MaxDevicePasswordLength = 30;

        public const int MaxDeviceCardNumberLength = 30;

        public const int MaxTelephoneLength = 30;

        public const int MaxCellPhoneLength = 30;

        public const int MaxEmailLength = 30;

        public int Number { get; set; }

        public string NameAndSurname { get; set; }

        public string DevicePassword { get; set; }

        public string DeviceCardNumber { get; set; }

        public bool IsDeviceAdministrator { get; set; }

        public string Telephone { get; set; }

        public string CellPhone { get; set; }

        public string Email { get; set; }

        public bool IsEmployed { get; set; }

        public bool AutomaticAttendanceStatusAssignment { get; set; }

        public bool AutomaticShiftAssignment { get; set; }

        /// <summary>
        /// These ids are nullable, so each of the four relationships is optional, and a null id
        /// leaves the matching navigation property empty.
        /// </summary>
        public int? CompanyId { get; set; }

        public int? ShiftId { get; set; }

        public int? ShiftGroupId { get; set; }

        public int? DepartmentId { get; set; }

        public DateTime CreationTime { get; set; }

        public Company Company { get; set; }

        public Shift Shift { get; set; }

        public ShiftGroup ShiftGroup { get; set; }

        public Department Department { get; set; }

        public EmployeeBook EmployeeBook { get; set; }
    }
}
