// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Microsoft.AspNetCore.Identity;

namespace Abp.Authorization.Users
{
    /// <summary>
    /// ASP.NET Core Identity user store over IRepository: user name, password hash (User.Password), e-mail,
    /// security stamp and role membership (UserRole rows). Each call runs in (or joins) an ABP unit of work.
    /// </summary>
    public class AbpUserStore<TRole, TUser> :
        IUserPasswordStore<TUser>,
        IUserEmailStore<TUser>,
        IUserSecurityStampStore<TUser>,
        IUserRoleStore<TUser>,
        IQueryableUserStore<TUser>,
        ITransientDependency
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        /// <summary>
        /// This stub implements only the password, e-mail, security stamp, role and queryable user
        /// stores. UserManager therefore reports lockout, logins, claims, phone numbers, two-factor
        /// and tokens as unsupported and throws NotSupportedException from their methods. ABP's
        /// user store implements those as well.
        /// </summary>
        public AbpUserStore(
            IRepository<TUser, long> userRepository,
            IRepository<TRole> roleRepository,
            IRepository<UserRole, long> userRoleRepository,
            IUnitOfWorkManager unitOfWorkManager)
        {
            UserRepository = userRepository;
            RoleRepository = roleRepository;
            UserRoleRepository = userRoleRepository;
            UnitOfWorkManager = unitOfWorkManager;
        }

        protected IRepository<TUser, long> UserRepository { get; }
        protected IRepository<TRole> RoleRepository { get; }
        protected IRepository<UserRole, long> UserRoleRepository { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }

        public virtual IQueryable<TUser> Users => UserRepository.GetAll();

        // IUserStore

        public virtual Task<string> GetUserIdAsync(TUser user, CancellationToken cancellationToken = default)
        {
            // In this stub, every method below that takes a cancellation token ignores it, and
            // none checks the user argument for null. A null user fails only where a member is
            // read. ABP's store calls ThrowIfCancellationRequested and Check.NotNull first, so it
            // throws OperationCanceledException or ArgumentNullException.
            return Task.FromResult(user.Id.ToString());
        }

        public virtual Task<string> GetUserNameAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.UserName);
        }

        public virtual Task SetUserNameAsync(TUser user, string userName, CancellationToken cancellationToken = default)
        {
            user.UserName = userName;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetNormalizedUserNameAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.NormalizedUserName);
        }

        public virtual Task SetNormalizedUserNameAsync(TUser user, string normalizedName, CancellationToken cancellationToken = default)
        {
            user.NormalizedUserName = normalizedName;
            return Task.CompletedTask;
        }

        /// <summary>Inserts the user and saves, so that the user has its Id when this returns.</summary>
        public virtual Task<IdentityResult> CreateAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await UserRepository.InsertAsync(user);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        public virtual Task<IdentityResult> UpdateAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await UserRepository.UpdateAsync(user);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        public virtual Task<IdentityResult> DeleteAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                await UserRepository.DeleteAsync(user);
                await UnitOfWorkManager.Current.SaveChangesAsync();
                return IdentityResult.Success;
            });
        }

        public virtual Task<TUser> FindByIdAsync(string userId, CancellationToken cancellationToken = default)
        {
            return long.TryParse(userId, out var id)
                ? UnitOfWorkManager.WithUnitOfWorkAsync(() => UserRepository.FirstOrDefaultAsync(id))
                : Task.FromResult<TUser>(null);
        }

        public virtual Task<TUser> FindByNameAsync(string normalizedUserName, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => UserRepository.FirstOrDefaultAsync(u => u.NormalizedUserName == normalizedUserName));
        }

        /// <summary>The user whose normalized user name or normalized e-mail address is the given one.</summary>
        public virtual Task<TUser> FindByNameOrEmailAsync(string normalizedUserNameOrEmailAddress)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => UserRepository.FirstOrDefaultAsync(u =>
                u.NormalizedUserName == normalizedUserNameOrEmailAddress || u.NormalizedEmailAddress == normalizedUserNameOrEmailAddress));
        }

        /// <summary>The user name stored in the database, whatever the entity holds now.</summary>
        public virtual Task<string> GetStoredUserNameAsync(long userId)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() =>
                Task.FromResult(UserRepository.GetAll().Where(u => u.Id == userId).Select(u => u.UserName).FirstOrDefault()));
        }

        public virtual Task<TRole> FindRoleAsync(string normalizedRoleName)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => RoleRepository.FirstOrDefaultAsync(r => r.NormalizedName == normalizedRoleName));
        }

        // IUserPasswordStore

        public virtual Task SetPasswordHashAsync(TUser user, string passwordHash, CancellationToken cancellationToken = default)
        {
            user.Password = passwordHash;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetPasswordHashAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.Password);
        }

        public virtual Task<bool> HasPasswordAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(!string.IsNullOrEmpty(user.Password));
        }

        // IUserEmailStore

        public virtual Task SetEmailAsync(TUser user, string email, CancellationToken cancellationToken = default)
        {
            user.EmailAddress = email;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetEmailAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.EmailAddress);
        }

        public virtual Task<bool> GetEmailConfirmedAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.IsEmailConfirmed);
        }

        public virtual Task SetEmailConfirmedAsync(TUser user, bool confirmed, CancellationToken cancellationToken = default)
        {
            user.IsEmailConfirmed = confirmed;
            return Task.CompletedTask;
        }

        public virtual Task<TUser> FindByEmailAsync(string normalizedEmail, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => UserRepository.FirstOrDefaultAsync(u => u.NormalizedEmailAddress == normalizedEmail));
        }

        public virtual Task<string> GetNormalizedEmailAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.NormalizedEmailAddress);
        }

        public virtual Task SetNormalizedEmailAsync(TUser user, string normalizedEmail, CancellationToken cancellationToken = default)
        {
            user.NormalizedEmailAddress = normalizedEmail;
            return Task.CompletedTask;
        }

        // IUserSecurityStampStore

        public virtual Task SetSecurityStampAsync(TUser user, string stamp, CancellationToken cancellationToken = default)
        {
            user.SecurityStamp = stamp;
            return Task.CompletedTask;
        }

        public virtual Task<string> GetSecurityStampAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(user.SecurityStamp);
        }

        // IUserRoleStore (role names arrive normalized)

        public virtual Task AddToRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var role = await RoleRepository.FirstOrDefaultAsync(r => r.NormalizedName == normalizedRoleName)
                           ?? throw new AbpException("There is no role named " + normalizedRoleName);
                if (await UserRoleRepository.CountAsync(ur => ur.UserId == user.Id && ur.RoleId == role.Id) == 0)
                {
                    var userRole = new UserRole(user.TenantId, user.Id, role.Id);
                    await UserRoleRepository.InsertAsync(userRole);
                    if (user.Roles != null && !user.Roles.Contains(userRole))
                    {
                        user.Roles.Add(userRole);
                    }
                }

                await UnitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        public virtual Task RemoveFromRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var role = await RoleRepository.FirstOrDefaultAsync(r => r.NormalizedName == normalizedRoleName);
                if (role == null)
                {
                    return;
                }

                foreach (var userRole in await UserRoleRepository.GetAllListAsync(ur => ur.UserId == user.Id && ur.RoleId == role.Id))
                {
                    await UserRoleRepository.DeleteAsync(userRole);
                    user.Roles?.Remove(userRole);
                }

                await UnitOfWorkManager.Current.SaveChangesAsync();
            });
        }

        /// <summary>The names (not normalized) of the user's roles.</summary>
        public virtual Task<IList<string>> GetRolesAsync(TUser user, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var roleIds = (await UserRoleRepository.GetAllListAsync(ur => ur.UserId == user.Id)).Select(ur => ur.RoleId).ToList();
                var roles = await RoleRepository.GetAllListAsync(r => roleIds.Contains(r.Id));
                return (IList<string>)roles.Select(r => r.Name).ToList();
            });
        }

        public virtual async Task<bool> IsInRoleAsync(TUser user, string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            var roleNames = await GetRolesAsync(user, cancellationToken);
            // This stub upper-cases each role's Name invariantly, so it matches the given
            // normalized name only when the lookup normalizer also upper-cases invariantly. ABP's
            // store compares against the role's stored NormalizedName instead.
            return roleNames.Any(n => n?.ToUpperInvariant() == normalizedRoleName);
        }

        public virtual Task<IList<TUser>> GetUsersInRoleAsync(string normalizedRoleName, CancellationToken cancellationToken = default)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(async () =>
            {
                var role = await RoleRepository.FirstOrDefaultAsync(r => r.NormalizedName == normalizedRoleName);
                if (role == null)
                {
                    return (IList<TUser>)new List<TUser>();
                }

                var userIds = (await UserRoleRepository.GetAllListAsync(ur => ur.RoleId == role.Id)).Select(ur => ur.UserId).ToList();
                return (IList<TUser>)await UserRepository.GetAllListAsync(u => userIds.Contains(u.Id));
            });
        }

        public virtual void Dispose()
        {
        }
    }
}
