/*
 * Binds ABP's user manager to this application's Role, User and UserStore types, and hands every
 * Identity dependency to the base class unchanged.
 */
using System;
using System.Collections.Generic;
using Abp.Authorization.Users;
using IXDELOR.ERV.Authorization.Roles;
using Microsoft.AspNetCore.Identity;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace IXDELOR.ERV.Authorization.Users
{
    public class UserManager : AbpUserManager<Role, User>
    {
        public UserManager(
            UserStore store,
            IOptions<IdentityOptions> optionsAccessor,
            IPasswordHasher<User> passwordHasher,
            IEnumerable<IUserValidator<User>> userValidators,
            IEnumerable<IPasswordValidator<User>> passwordValidators,
            ILookupNormalizer keyNormalizer,
            IdentityErrorDescriber errors,
            IServiceProvider services,
            ILogger<UserManager<User>> logger)
            : base(store, optionsAccessor, passwordHasher, userValidators, passwordValidators, keyNormalizer, errors, services, logger)
        {
            // Points the manager's localized texts, such as its error messages, at the
            // application's own localization source named in ERVConsts.
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }
    }
}
