// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Domain.Entities;
using Abp.Domain.Services;
using Abp.IdentityFramework;
using Abp.Localization;
using Abp.UI;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Abp.Authorization.Users
{
    /// <summary>
    /// ASP.NET Core Identity's UserManager over AbpUserStore, plus: lookup by id that throws, role
    /// assignment by name, duplicate user name / e-mail refusal and protection of the user "admin"
    /// (deleting or renaming it throws a UserFriendlyException).
    /// </summary>
    public class AbpUserManager<TRole, TUser> : UserManager<TUser>, IDomainService
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        private static readonly AbpIdentityErrorDescriber DefaultAbpErrors = new AbpIdentityErrorDescriber();

        public AbpUserManager(
            AbpUserStore<TRole, TUser> store,
            IOptions<IdentityOptions> optionsAccessor,
            IPasswordHasher<TUser> passwordHasher,
            IEnumerable<IUserValidator<TUser>> userValidators,
            IEnumerable<IPasswordValidator<TUser>> passwordValidators,
            ILookupNormalizer keyNormalizer,
            IdentityErrorDescriber errors,
            IServiceProvider services,
            ILogger<UserManager<TUser>> logger)
            : base(store, optionsAccessor, passwordHasher, userValidators, passwordValidators, keyNormalizer, errors, services, logger)
        {
            AbpStore = store;
        }

        protected AbpUserStore<TRole, TUser> AbpStore { get; }

        private IdentityErrorDescriber AbpErrors => ErrorDescriber as AbpIdentityErrorDescriber ?? DefaultAbpErrors;

        /// <summary>The application's localization source, which holds the refusals' texts.</summary>
        protected string LocalizationSourceName { get; set; }

        private string L(string name) => LocalizationHelper.GetString(LocalizationSourceName, name);

        /// <summary>The user with the given id; throws EntityNotFoundException when there is none.</summary>
        public virtual async Task<TUser> GetUserByIdAsync(long userId)
        {
            return await FindByIdAsync(userId.ToString()) ?? throw new EntityNotFoundException(typeof(TUser), userId);
        }

        public virtual Task<TUser> FindByNameOrEmailAsync(string userNameOrEmailAddress)
        {
            return AbpStore.FindByNameOrEmailAsync(NormalizeName(userNameOrEmailAddress));
        }

        public override async Task<IdentityResult> CreateAsync(TUser user)
        {
            var result = await CheckDuplicateUsernameOrEmailAddressAsync(user);
            return result.Succeeded ? await base.CreateAsync(user) : result;
        }

        public override async Task<IdentityResult> UpdateAsync(TUser user)
        {
            var result = await CheckDuplicateUsernameOrEmailAddressAsync(user);
            if (!result.Succeeded)
            {
                return result;
            }

            // The message is the text by which the application's user service recognises the refusal.
            if (user.Id != 0 && user.UserName != AbpUser<TUser>.AdminUserName &&
                await AbpStore.GetStoredUserNameAsync(user.Id) == AbpUser<TUser>.AdminUserName)
            {
                throw new UserFriendlyException("Can not rename admin user.", L("User_Validation_CanNotRenameAdminUser"));
            }

            return await base.UpdateAsync(user);
        }

        public override async Task<IdentityResult> DeleteAsync(TUser user)
        {
            if (user.UserName == AbpUser<TUser>.AdminUserName)
            {
                throw new UserFriendlyException(L("User_Validation_CanNotDeleteAdminUser"));
            }

            return await base.DeleteAsync(user);
        }

        public virtual async Task<IdentityResult> CheckDuplicateUsernameOrEmailAddressAsync(TUser user)
        {
            if (!string.IsNullOrEmpty(user.UserName))
            {
                var owner = await AbpStore.FindByNameAsync(NormalizeName(user.UserName));
                if (owner != null && owner.Id != user.Id)
                {
                    return IdentityResult.Failed(AbpErrors.DuplicateUserName(user.UserName));
                }
            }

            if (!string.IsNullOrEmpty(user.EmailAddress))
            {
                var owner = await AbpStore.FindByEmailAsync(NormalizeEmail(user.EmailAddress));
                if (owner != null && owner.Id != user.Id)
                {
                    return IdentityResult.Failed(AbpErrors.DuplicateEmail(user.EmailAddress));
                }
            }

            return IdentityResult.Success;
        }

        /// <summary>
        /// Makes the user's roles exactly the named ones (names compare normalized, so Name or NormalizedName
        /// both work), adding and removing UserRole rows. Fails, changing nothing, if a role does not exist.
        /// </summary>
        public virtual async Task<IdentityResult> SetRoles(TUser user, string[] roleNames)
        {
            var targets = (roleNames ?? Array.Empty<string>())
                .Where(n => !string.IsNullOrWhiteSpace(n))
                .Select(NormalizeName)
                .Distinct()
                .ToList();

            foreach (var name in targets)
            {
                if (await AbpStore.FindRoleAsync(name) == null)
                {
                    return IdentityResult.Failed(new IdentityError { Code = "RoleNotFound", Description = $"Role {name} does not exist." });
                }
            }

            var current = (await AbpStore.GetRolesAsync(user)).Select(NormalizeName).ToList();

            foreach (var name in current.Except(targets))
            {
                await AbpStore.RemoveFromRoleAsync(user, name);
            }

            foreach (var name in targets.Except(current))
            {
                await AbpStore.AddToRoleAsync(user, name);
            }

            return IdentityResult.Success;
        }
    }
}
