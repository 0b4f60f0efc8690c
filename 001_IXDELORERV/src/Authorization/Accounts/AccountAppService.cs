using System.Threading.Tasks;
using Abp.Runtime.Session;
using IXDELOR.ERV.Authorization.Accounts.Dto;
using IXDELOR.ERV.Authorization.Users;
using Microsoft.AspNetCore.Identity;

namespace IXDELOR.ERV.Authorization.Accounts
{
    public class AccountAppService : ERVAppServiceBase, IAccountAppService
    {
        private readonly IPasswordHasher<User> _passwordHasher;

        public AccountAppService(IPasswordHasher<User> passwordHasher)
        {
            _passwordHasher = passwordHasher;
        }

        public async Task<IsTenantAvailableOutput> IsTenantAvailable(IsTenantAvailableInput input)
        {
            var tenant = await TenantManager.FindByTenancyNameAsync(input.TenancyName);
            if (tenant == null)
            {
                return new IsTenantAvailableOutput { State = TenantAvailabilityState.NotFound };
            }

            if (!tenant.IsActive)
            {
                return new IsTenantAvailableOutput { State = TenantAvailabilityState.InActive };
            }

            return new IsTenantAvailableOutput { State = TenantAvailabilityState.Available, TenantId = tenant.Id };
        }

        /// <summary>
        /// Creates an active user in the current tenant, with no role.
        /// </summary>
        public async Task<RegisterOutput> Register(RegisterInput input)
        {
            var user = new User
            {
                TenantId = AbpSession.TenantId,
                Name = input.Name,
                Surname = input.Surname,
                UserName = input.UserName,
                EmailAddress = input.EmailAddress,
                IsActive = true,
                IsEmailConfirmed = true
            };
            user.SetNormalizedNames();
            user.Password = _passwordHasher.HashPassword(user, input.Password);

            CheckErrors(await UserManager.CreateAsync(user));

            return new RegisterOutput { CanLogin = user.IsActive };
        }
    }
}
