// Stands in for the unserved package Abp.ZeroCore / Abp.Zero.Common: written from the project's calls only.
using System.Security.Claims;
using System.Threading.Tasks;
using Abp.Authorization.Roles;
using Abp.Configuration.Startup;
using Abp.Dependency;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using Abp.MultiTenancy;

namespace Abp.Authorization.Users
{
    public enum AbpLoginResultType
    {
        Success = 1,
        InvalidUserNameOrEmailAddress,
        InvalidPassword,
        UserIsNotActive,
        InvalidTenancyName,
        TenantIsNotActive,
        UserEmailIsNotConfirmed,
        LockedOut,
        FailedForOtherReason
    }

    public class AbpLoginResult<TTenant, TUser>
        where TTenant : class
        where TUser : class
    {
        public AbpLoginResult(AbpLoginResultType result, TTenant tenant = null, TUser user = null)
        {
            Result = result;
            Tenant = tenant;
            User = user;
        }

        public AbpLoginResult(TTenant tenant, TUser user, ClaimsIdentity identity)
            : this(AbpLoginResultType.Success, tenant, user)
        {
            Identity = identity;
        }

        public AbpLoginResultType Result { get; }

        public TTenant Tenant { get; }

        public TUser User { get; }

        /// <summary>Set on success; sign in with SignInManager.SignInAsync(Identity, isPersistent).</summary>
        public ClaimsIdentity Identity { get; }
    }

    /// <summary>
    /// Checks a user name or e-mail address and a password. With multi-tenancy off the tenant is the default
    /// tenant (Id 1) and the tenancy name is ignored.
    /// </summary>
    public class AbpLogInManager<TTenant, TRole, TUser> : ITransientDependency
        where TTenant : AbpTenant<TUser>
        where TRole : AbpRole<TUser>
        where TUser : AbpUser<TUser>
    {
        public AbpLogInManager(
            AbpUserManager<TRole, TUser> userManager,
            IMultiTenancyConfig multiTenancyConfig,
            IRepository<TTenant> tenantRepository,
            IUnitOfWorkManager unitOfWorkManager,
            AbpUserClaimsPrincipalFactory<TUser, TRole> claimsPrincipalFactory)
        {
            UserManager = userManager;
            MultiTenancyConfig = multiTenancyConfig;
            TenantRepository = tenantRepository;
            UnitOfWorkManager = unitOfWorkManager;
            ClaimsPrincipalFactory = claimsPrincipalFactory;
        }

        protected AbpUserManager<TRole, TUser> UserManager { get; }
        protected IMultiTenancyConfig MultiTenancyConfig { get; }
        protected IRepository<TTenant> TenantRepository { get; }
        protected IUnitOfWorkManager UnitOfWorkManager { get; }
        protected AbpUserClaimsPrincipalFactory<TUser, TRole> ClaimsPrincipalFactory { get; }

        public virtual Task<AbpLoginResult<TTenant, TUser>> LoginAsync(string userNameOrEmailAddress, string plainPassword, string tenancyName = null)
        {
            return UnitOfWorkManager.WithUnitOfWorkAsync(() => LoginInternalAsync(userNameOrEmailAddress, plainPassword, tenancyName));
        }

        protected virtual async Task<AbpLoginResult<TTenant, TUser>> LoginInternalAsync(string userNameOrEmailAddress, string plainPassword, string tenancyName)
        {
            TTenant tenant;
            if (!MultiTenancyConfig.IsEnabled)
            {
                // In this stub, a missing tenant with the default Id leaves tenant null, and the
                // login goes on as for a host user. ABP looks up the default tenant by its tenancy
                // name and throws an AbpException when that tenant is absent.
                tenant = await TenantRepository.FirstOrDefaultAsync(MultiTenancyConsts.DefaultTenantId);
            }
            else if (!string.IsNullOrWhiteSpace(tenancyName))
            {
                tenant = await TenantRepository.FirstOrDefaultAsync(t => t.TenancyName == tenancyName);
                if (tenant == null)
                {
                    return new AbpLoginResult<TTenant, TUser>(AbpLoginResultType.InvalidTenancyName);
                }
            }
            else
            {
                tenant = null; // a host user
            }

            if (tenant != null && !tenant.IsActive)
            {
                return new AbpLoginResult<TTenant, TUser>(AbpLoginResultType.TenantIsNotActive, tenant);
            }

            var user = string.IsNullOrWhiteSpace(userNameOrEmailAddress)
                ? null
                : await UserManager.FindByNameOrEmailAsync(userNameOrEmailAddress);
            if (user == null || (MultiTenancyConfig.IsEnabled && user.TenantId != tenant?.Id))
            {
                return new AbpLoginResult<TTenant, TUser>(AbpLoginResultType.InvalidUserNameOrEmailAddress, tenant);
            }

            if (string.IsNullOrEmpty(plainPassword) || !await UserManager.CheckPasswordAsync(user, plainPassword))
            {
                return new AbpLoginResult<TTenant, TUser>(AbpLoginResultType.InvalidPassword, tenant, user);
            }

            // After the password, this stub refuses only an inactive user. It never returns
            // LockedOut or UserEmailIsNotConfirmed and records no login attempt. ABP checks
            // lockout and the e-mail confirmation setting and saves each attempt.
            if (!user.IsActive)
            {
                return new AbpLoginResult<TTenant, TUser>(AbpLoginResultType.UserIsNotActive, tenant, user);
            }

            var principal = await ClaimsPrincipalFactory.CreateAsync(user);
            return new AbpLoginResult<TTenant, TUser>(tenant, user, (ClaimsIdentity)principal.Identity);
        }
    }
}
