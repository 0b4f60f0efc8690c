using Abp.Authorization.Users;
using Abp.Configuration.Startup;
using Abp.Domain.Repositories;
using Abp.Domain.Uow;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.MultiTenancy;

namespace IXDELOR.ERV.Authorization
{
    /// <summary>
    /// Signs users in by user name or e-mail address: LoginAsync(userNameOrEmail, password, tenancyName)
    /// returns an AbpLoginResult whose Identity goes to SignInManager.SignInAsync on success.
    /// </summary>
    public class LogInManager : AbpLogInManager<Tenant, Role, User>
    {
        public LogInManager(
            UserManager userManager,
            IMultiTenancyConfig multiTenancyConfig,
            IRepository<Tenant> tenantRepository,
            IUnitOfWorkManager unitOfWorkManager,
            UserClaimsPrincipalFactory claimsPrincipalFactory)
            : base(userManager, multiTenancyConfig, tenantRepository, unitOfWorkManager, claimsPrincipalFactory)
        {
        }
    }
}
