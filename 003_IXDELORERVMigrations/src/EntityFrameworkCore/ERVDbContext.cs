/*
 * The EF Core context for the application. It exposes ABP's tenancy, edition, user, role,
 * permission, feature, setting and audit tables alongside the domain tables for attendance,
 * devices, employees, shifts, holidays and reports. OnModelCreating first applies AbpDbContext's
 * own configuration. It then adds the employee book's one-to-one link, what happens to employees
 * when a company, department, shift or shift group is removed, and Event's two attendance-status
 * references.
 */
using Abp.Application.Editions;
using Abp.Application.Features;
using Abp.Auditing;
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.Configuration;
using Abp.EntityFrameworkCore;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Companies;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Faces;
using IXDELOR.ERV.Fingerprints;
using IXDELOR.ERV.Holidays;
using IXDELOR.ERV.MultiTenancy;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Reports;
using IXDELOR.ERV.Shifts;
using Microsoft.EntityFrameworkCore;

namespace IXDELOR.ERV.EntityFrameworkCore
{
    public class ERVDbContext : AbpDbContext
    {
        /// <summary>
        /// ABP module tables, declared here so that queries and migrations of this context include
        /// them.
        /// </summary>
        public DbSet<Tenant> Tenants { get; set; }
        public DbSet<Edition> Editions { get; set; }
        public DbSet<User> Users { get; set; }
        public DbSet<Role> Roles { get; set; }
        public DbSet<UserRole> UserRoles { get; set; }
        public DbSet<RolePermissionSetting> RolePermissions { get; set; }
        public DbSet<TenantFeatureSetting> TenantFeatures { get; set; }
        public DbSet<EditionFeatureSetting> EditionFeatures { get; set; }
        public DbSet<Setting> Settings { get; set; }
        public DbSet<AuditLog> AuditLogs { get; set; }

        /// <summary>
        /// Domain tables; the table names come from each entity's [Table] attribute, such as
        /// AppDevices, not from these property names.
        /// </summary>
        public DbSet<AttendanceStatus> AttendanceStatuses { get; set; }
        public DbSet<Company> Companies { get; set; }
        public DbSet<Department> Departments { get; set; }
        public DbSet<Device> Devices { get; set; }
        public DbSet<DeviceInformation> DeviceInformations { get; set; }
        public DbSet<DeviceModelAttendanceStatus> DeviceModelAttendanceStatuses { get; set; }
        public DbSet<DeviceAttendanceStatus> DeviceAttendanceStatuses { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<EmployeeBook> EmployeeBooks { get; set; }
        public DbSet<Event> Events { get; set; }
        public DbSet<Face> Faces { get; set; }
        public DbSet<Fingerprint> Fingerprints { get; set; }
        public DbSet<Holiday> Holidays { get; set; }
        public DbSet<Record> Records { get; set; }
        public DbSet<Shift> Shifts { get; set; }
        public DbSet<ShiftDay> ShiftDays { get; set; }
        public DbSet<ShiftGroup> ShiftGroups { get; set; }
        public DbSet<ShiftGroupShift> ShiftGroupShifts { get; set; }
        public DbSet<UserRoleDepartment> UserRoleDepartments { get; set; }
        public DbSet<WorkingTimeReport> WorkingTimeReports { get; set; }

        /// <summary>
        /// The options are typed to this context, so they can only configure ERVDbContext.
        /// </summary>
        public ERVDbContext(DbContextOptions<ERVDbContext> options)
            : base(options)
        {
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // Runs the base configuration before the custom mappings so those are added on top of
            // it. Leaving this call out would drop whatever AbpDbContext configures.
            base.OnModelCreating(modelBuilder);

            // EmployeeBook holds the foreign key, so each book points to exactly one employee.
            // Because EmployeeId is a non-nullable int, EF Core treats the relation as required
            // and by default deletes the book along with its employee.
            modelBuilder.Entity<Employee>()
                .HasOne(e => e.EmployeeBook)
                .WithOne(b => b.Employee)
                .HasForeignKey<EmployeeBook>(b => b.EmployeeId);

            // Removing a company, department, shift or shift group leaves its employees without it.
            modelBuilder.Entity<Employee>().HasOne(e => e.Company).WithMany().OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<Employee>().HasOne(e => e.Department).WithMany().OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<Employee>().HasOne(e => e.Shift).WithMany().OnDelete(DeleteBehavior.SetNull);
            modelBuilder.Entity<Employee>().HasOne(e => e.ShiftGroup).WithMany().OnDelete(DeleteBehavior.SetNull);

            // Restrict makes deleting an attendance status fail while any event still begins with
            // it, rather than removing or orphaning those events.
            modelBuilder.Entity<Event>()
                .HasOne(e => e.BeginningAttendanceStatus)
                .WithMany()
                .HasForeignKey(e => e.BeginningAttendanceStatusId)
                .OnDelete(DeleteBehavior.Restrict);

            // The same rule applies to the ending status. A status that an event uses at both ends
            // is held by both restrictions.
            modelBuilder.Entity<Event>()
                .HasOne(e => e.EndingAttendanceStatus)
                .WithMany()
                .HasForeignKey(e => e.EndingAttendanceStatusId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
