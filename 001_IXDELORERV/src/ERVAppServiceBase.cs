/*
 * Gives every derived service the injected tenant and user managers and helpers that resolve the
 * session's user and tenant. Both helpers read ids from AbpSession, so call them only when the
 * session carries that id; SessionAppService checks HasValue before calling them.
 */
using System;
using System.Threading.Tasks;
using Abp.Application.Services;
using Abp.IdentityFramework;
using Abp.Runtime.Session;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.MultiTenancy;
using Microsoft.AspNetCore.Identity;

namespace IXDELOR.ERV
{
    /// <summary>
    /// Base of the application services: the ERV localization source and lookups of the signed-in
    /// user and tenant.
    /// </summary>
    public abstract class ERVAppServiceBase : ApplicationService
    {
        /// <summary>
        /// Public settable properties like this one and UserManager are filled by the container
        /// after construction, so they are null inside a constructor.
        /// </summary>
        public TenantManager TenantManager { get; set; }

        public UserManager UserManager { get; set; }

        protected ERVAppServiceBase()
        {
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }

        protected virtual async Task<User> GetCurrentUserAsync()
        {
            var user = await UserManager.FindByIdAsync(AbpSession.GetUserId().ToString());
            // A session user id with no matching user raises a plain exception instead of
            // returning null.
            if (user == null)
            {
                throw new Exception("There is no current user!");
            }

            return user;
        }

        protected virtual Task<Tenant> GetCurrentTenantAsync()
        {
            return TenantManager.GetByIdAsync(AbpSession.GetTenantId());
        }

        /// <summary>
        /// Turns a failed IdentityResult into an exception whose messages are localized through
        /// LocalizationManager.
        /// </summary>
        protected virtual void CheckErrors(IdentityResult identityResult)
        {
            identityResult.CheckErrors(LocalizationManager);
        }
    }
}
