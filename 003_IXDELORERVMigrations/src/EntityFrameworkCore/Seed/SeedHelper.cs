/*
 * Brings a database to a minimal working state for tenant 1: the tenant, two feature limits, an
 * admin role granted every known permission, an admin user in that role, and the attendance
 * statuses with their device mode mappings. Rows that later rows point to (tenant, role, user) are
 * saved at once; the role and user get their ids from the database there. Everything else is saved
 * together at the end. ERVEntityFrameworkModule calls Seed right after migrating, inside its unit
 * of work.
 */
using System.Linq;
using Abp.Application.Features;
using Abp.Authorization;
using Abp.Authorization.Roles;
using Abp.Authorization.Users;
using Abp.Dependency;
using IXDELOR.ERV.AttendanceStatuses;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Devices;
using IXDELOR.ERV.MultiTenancy;
using Microsoft.AspNetCore.Identity;

namespace IXDELOR.ERV.EntityFrameworkCore.Seed
{
    /// <summary>
    /// Fills a new database with what the site needs to start; each part is added only when it is
    /// missing, so running it again changes nothing.
    /// </summary>
    public class SeedHelper : ITransientDependency
    {
        /// <summary>
        /// The tenant gets this id explicitly rather than from the database, and every seeded
        /// tenant row uses it.
        /// </summary>
        public const int DefaultTenantId = 1;

        public const string AdminPassword = "123qwe";

        /// <summary>
        /// The built-in attendance statuses, named like the terminal's in/out modes; the number of
        /// each is also the attendance status number its mode defaults to.
        /// </summary>
        private static readonly string[] AttendanceStatusNames =
            { "Check-In", "Check-Out", "Break-Out", "Break-In", "OT-In", "OT-Out" };

        private readonly IFeatureManager _featureManager;
        private readonly IPermissionManager _permissionManager;

        public SeedHelper(IFeatureManager featureManager, IPermissionManager permissionManager)
        {
            _featureManager = featureManager;
            _permissionManager = permissionManager;
        }

        public void Seed(ERVDbContext context)
        {
            // The lookup is by id, not name, so a renamed tenant 1 still counts as present.
            var tenant = context.Tenants.FirstOrDefault(t => t.Id == DefaultTenantId);
            if (tenant == null)
            {
                tenant = new Tenant(Tenant.DefaultTenantName, Tenant.DefaultTenantName) { Id = DefaultTenantId };
                context.Tenants.Add(tenant);
                // The tenant is saved at once so its row exists before the feature, role and user
                // rows that refer to it.
                context.SaveChanges();
            }

            // Each missing feature gets a tenant setting holding the feature's declared default. A
            // stored value is left as it is, and _featureManager is asked only for missing ones.
            foreach (var featureName in new[] { "MaxEmployeeCount", "MaxDeviceCount" })
            {
                if (!context.TenantFeatures.Any(f => f.TenantId == DefaultTenantId && f.Name == featureName))
                {
                    var defaultValue = _featureManager.Get(featureName).DefaultValue;
                    context.TenantFeatures.Add(new TenantFeatureSetting(DefaultTenantId, featureName, defaultValue));
                }
            }

            // The role is matched by tenant and static role name; a found role is reused as it is.
            var adminRole = context.Roles.FirstOrDefault(r => r.TenantId == DefaultTenantId && r.Name == StaticRoleNames.Tenants.Admin);
            if (adminRole == null)
            {
                adminRole = new Role(DefaultTenantId, StaticRoleNames.Tenants.Admin, StaticRoleNames.Tenants.Admin) { IsStatic = true };
                context.Roles.Add(adminRole);
                // Saving here gives adminRole the database id that the permission grants and the
                // user role below need.
                context.SaveChanges();
            }

            // A grant is added only for a permission the role does not yet have, so permissions
            // defined since the last run are granted on the next start.
            foreach (var permission in _permissionManager.GetAllPermissions(false))
            {
                if (!context.RolePermissions.Any(p => p.RoleId == adminRole.Id && p.Name == permission.Name))
                {
                    context.RolePermissions.Add(new RolePermissionSetting
                    {
                        TenantId = DefaultTenantId,
                        RoleId = adminRole.Id,
                        Name = permission.Name,
                        IsGranted = true
                    });
                }
            }

            // The admin user is created only when none exists; an existing admin's password is
            // never touched by seeding.
            var adminUser = context.Users.FirstOrDefault(u => u.TenantId == DefaultTenantId && u.UserName == User.AdminUserName);
            if (adminUser == null)
            {
                adminUser = new User
                {
                    TenantId = DefaultTenantId,
                    UserName = User.AdminUserName,
                    Name = "admin",
                    Surname = "admin",
                    EmailAddress = "admin@defaulttenant.com",
                    IsEmailConfirmed = true
                };
                // This fills the normalized user name and email that Identity's lookups by name
                // and email compare against.
                adminUser.SetNormalizedNames();
                // The password is hashed with ASP.NET Core Identity's default hasher, the format
                // its password check verifies.
                adminUser.Password = new PasswordHasher<User>().HashPassword(adminUser, AdminPassword);
                context.Users.Add(adminUser);
                // Saving gives adminUser.Id for the UserRole link. That link is added only
                // together with a new user, so an existing admin without the role does not get it
                // back.
                context.SaveChanges();

                context.UserRoles.Add(new UserRole(DefaultTenantId, adminUser.Id, adminRole.Id));
            }

            // Example: index 0 gives status number 1 with the first name, and device mode 0
            // defaulting to status 1. Index 5 gives status 6, and mode 5 defaulting to 6. The two
            // checks are separate, so a deleted row of either kind is re-added on its own.
            for (var i = 0; i < AttendanceStatusNames.Length; i++)
            {
                var number = i + 1;
                // Statuses are matched by number only: a status a user renamed keeps its name, and
                // no second row with that number is added.
                if (!context.AttendanceStatuses.Any(s => s.Number == number))
                {
                    context.AttendanceStatuses.Add(new AttendanceStatus { Number = number, Name = AttendanceStatusNames[i] });
                }

                // The terminal numbers its in/out modes from 0.
                var mode = i;
                // Modes are seeded for this one device model only, matched by model and mode
                // number.
                if (!context.DeviceModelAttendanceStatuses.Any(s => s.DeviceModel == DeviceModel.ZKTeco && s.Number == mode))
                {
                    context.DeviceModelAttendanceStatuses.Add(new DeviceModelAttendanceStatus
                    {
                        DeviceModel = DeviceModel.ZKTeco,
                        Number = mode,
                        Name = AttendanceStatusNames[i],
                        DefaultAttendanceStatusNumber = number
                    });
                }
            }

            // One save covers the feature settings, permission grants, user role and status rows
            // added above.
            context.SaveChanges();
        }
    }
}
