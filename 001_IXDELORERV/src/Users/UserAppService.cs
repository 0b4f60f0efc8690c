/*
 * Manages user accounts on top of the generic CRUD base: create, update, delete, paged and full
 * listings with role names, role-department links and password changes. Create and update work
 * through the user manager, then apply role names and role-department links. Update keeps the
 * stored password hash and brings the role-department rows in line with the input. Failed identity
 * results become UserFriendlyException, which create and update rethrow with a localized reason
 * picked from the message text. Reads include the Roles collection so each DTO can carry role
 * names.
 */
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using Abp.Authorization;
using Abp.Authorization.Users;
using Abp.Domain.Repositories;
using Abp.IdentityFramework;
using Abp.UI;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Authorization.Roles;
using IXDELOR.ERV.Authorization.Users;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users.Dto;
using Microsoft.AspNetCore.Identity;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace IXDELOR.ERV.Users
{
    /// <summary>
    /// The class-level attribute requires the users page permission for every public method here,
    /// including the password and role lookups.
    /// </summary>
    [AbpAuthorize(PermissionNames.Pages_Users)]
    public class UserAppService : AsyncCrudAppService<User, UserDto, long, PagedResultRequestDto, CreateUpdateUserDto, CreateUpdateUserDto>, IUserAppService
    {
        private readonly UserManager _userManager;
        private readonly RoleManager _roleManager;
        private readonly IRepository<User, long> _userRepository;
        private readonly IRepository<Role> _roleRepository;
        private readonly IRepository<UserRoleDepartment> _userRoleDepartmentRepository;
        /// <summary>
        /// The hasher is used directly because passwords are stored on the entity before the user
        /// manager sees it.
        /// </summary>
        private readonly IPasswordHasher<User> _passwordHasher;

        public UserAppService(
            UserManager userManager,
            RoleManager roleManager,
            IRepository<User, long> userRepository,
            IRepository<Role> roleRepository,
            IRepository<UserRoleDepartment> userRoleDepartmentRepository,
            IPasswordHasher<User> passwordHasher)
            : base(userRepository)
        {
            _userManager = userManager;
            _roleManager = roleManager;
            _userRepository = userRepository;
            _roleRepository = roleRepository;
            _userRoleDepartmentRepository = userRoleDepartmentRepository;
            _passwordHasher = passwordHasher;
            // Sets the source that L() reads its texts from.
            LocalizationSourceName = "ERV";
        }

        public override async Task<UserDto> CreateAsync(CreateUpdateUserDto input)
        {
            CheckCreatePermission();

            var user = ObjectMapper.Map<User>(input);

            // The tenant comes from the session, so a host session gives a null tenant.
            user.TenantId = AbpSession.TenantId;
            // The hash is written onto the entity, so the user manager's create call gets no plain
            // password.
            user.Password = _passwordHasher.HashPassword(user, input.Password);
            // The email counts as confirmed at once, with no confirmation step here.
            user.IsEmailConfirmed = true;

            try
            {
                // The user must exist before roles and department links can point to it.
                CheckErrors(await _userManager.CreateAsync(user));
            }
            catch (UserFriendlyException ex)
            {
                // A reason without a translation of its own is shown as it came.
                var translationKey = GetExceptionTranslationKey(ex);
                // For example, a message containing "Duplicate email" maps to
                // User_Validation_DuplicateEmail and is shown localized, under the localized
                // "Error" title.
                throw new UserFriendlyException(L("Error"), string.IsNullOrEmpty(translationKey) ? ex.Message : L(translationKey));
            }

            // A null list skips role assignment, while an empty list is passed on as it is.
            if (input.RoleNames != null)
            {
                CheckErrors(await _userManager.SetRoles(user, input.RoleNames.ToArray()));
            }

            if (input.UserRoleDepartments != null)
            {
                var userRoleDepartments = ObjectMapper.Map<List<UserRoleDepartment>>(input.UserRoleDepartments);
                foreach (var userRoleDepartment in userRoleDepartments)
                {
                    // Links are tied to the user through the navigation property rather than by
                    // setting UserId.
                    userRoleDepartment.User = user;
                    _userRoleDepartmentRepository.Insert(userRoleDepartment);
                }
            }

            // Flushes the user, its roles and its links before the DTO is built.
            CurrentUnitOfWork.SaveChanges();

            // Role names come from the user's in-memory Roles collection.
            return MapToEntityDto(user);
        }
        public override async Task<UserDto> UpdateAsync(CreateUpdateUserDto input)
        {
            CheckUpdatePermission();

            var user = await _userManager.GetUserByIdAsync(input.Id);
            // Mapping copies the input's Password field onto the entity, so the stored hash is
            // saved here and put back after mapping.
            var password = user.Password;

            // Mapping also recomputes the normalized names.
            MapToEntity(input, user);
            user.Password = password;

            try
            {
                CheckErrors(await _userManager.UpdateAsync(user));

            }
            catch (UserFriendlyException ex)
            {
                // A reason without a translation of its own is shown as it came.
                var translationKey = GetExceptionTranslationKey(ex);
                throw new UserFriendlyException(L("Error"), string.IsNullOrEmpty(translationKey) ? ex.Message : L(translationKey));
            }

            if (input.RoleNames != null)
            {
                CheckErrors(await _userManager.SetRoles(user, input.RoleNames.ToArray()));
            }

            // A null list leaves the links untouched, while an empty list removes every existing
            // link.
            if (input.UserRoleDepartments != null)
            {
                // Retrieve existing UserRoleDepartment records for the user
                var existingUserRoleDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == user.Id);

                // Convert the new input to UserRoleDepartment entities
                var updatedUserRoleDepartments = ObjectMapper.Map<List<UserRoleDepartment>>(input.UserRoleDepartments);

                // Identify entries to add
                foreach (var updatedUserRoleDepartment in updatedUserRoleDepartments)
                {
                    // Pairs match on RoleId and DepartmentId only. For example, existing
                    // (1,2),(3,4) and input (1,2),(5,6) insert (5,6), delete (3,4) and keep (1,2).
                    var exists = existingUserRoleDepartments.Any(u =>
                        u.RoleId == updatedUserRoleDepartment.RoleId && u.DepartmentId == updatedUserRoleDepartment.DepartmentId);

                    if (!exists)
                    {
                        // The user already has an Id, so the foreign key is set directly.
                        updatedUserRoleDepartment.UserId = user.Id;
                        _userRoleDepartmentRepository.Insert(updatedUserRoleDepartment);
                    }
                }

                // Identify entries to delete
                foreach (var userRoleDepartment in existingUserRoleDepartments)
                {
                    var exists = updatedUserRoleDepartments.Any(u =>
                        u.RoleId == userRoleDepartment.RoleId && u.DepartmentId == userRoleDepartment.DepartmentId);

                    if (!exists)
                    {
                        _userRoleDepartmentRepository.Delete(userRoleDepartment);
                    }
                }


            }

            // The result is read back through GetEntityByIdAsync, which loads the user with its
            // Roles.
            return await GetAsync(input);
        }


        public override async Task DeleteAsync(EntityDto<long> input)
        {
            CheckDeletePermission();

            var user = await _userManager.GetUserByIdAsync(input.Id);
            // The user is removed through the user manager rather than the repository.
            await _userManager.DeleteAsync(user);
        }

        public async Task<ListResultDto<RoleDto>> GetRoles()
        {
            // Returns every role with no filter.
            var roles = await _roleRepository.GetAllListAsync();
            return new ListResultDto<RoleDto>(ObjectMapper.Map<List<RoleDto>>(roles));
        }

        protected override User MapToEntity(CreateUpdateUserDto createInput)
        {
            var user = ObjectMapper.Map<User>(createInput);
            // Normalized names are set after mapping so lookups by normalized user name or email
            // match the new values.
            user.SetNormalizedNames();
            return user;
        }

        protected override void MapToEntity(CreateUpdateUserDto input, User user)
        {
            ObjectMapper.Map(input, user);
            user.SetNormalizedNames();
        }

        protected override UserDto MapToEntityDto(User user)
        {
            // Relies on Roles being loaded, which the two query overrides below make sure of.
            var roleIds = user.Roles.Select(ur => ur.RoleId).ToList();
            // This path returns normalized role names, while GetUsers returns plain names.
            var roles = _roleManager.Roles.Where(r => roleIds.Contains(r.Id)).Select(r => r.NormalizedName);

            var userDto = base.MapToEntityDto(user);
            userDto.RoleNames = roles.ToArray();

            return userDto;
        }

        protected override IQueryable<User> CreateFilteredQuery(PagedResultRequestDto input)
        {
            // The paging input adds no filter here; the base class applies paging to the query.
            return Repository.GetAllIncluding(x => x.Roles);
        }

        protected override async Task<User> GetEntityByIdAsync(long id)
        {
            return await Repository.GetAllIncluding(x => x.Roles).FirstOrDefaultAsync(x => x.Id == id);
        }

        protected override IQueryable<User> ApplySorting(IQueryable<User> query, PagedResultRequestDto input)
        {
            // The sort order is always by user name, whatever the request holds.
            return query.OrderBy(r => r.UserName);
        }

        protected virtual void CheckErrors(IdentityResult identityResult)
        {
            // A failed result is thrown as a UserFriendlyException with localized texts.
            identityResult.CheckErrors(LocalizationManager);
        }

        public ListResultDto<UserDto> GetUsers(GetUsersInput input)
        {
            // Loads every user with its roles and every role, then matches them in memory.
            var users = _userRepository.GetAllIncluding(u => u.Roles).ToList();
            var userRoles = _roleRepository.GetAllList();

            var userDtos = new ListResultDto<UserDto>(base.ObjectMapper.Map<List<UserDto>>(users));

            foreach (var userDto in userDtos.Items)
            {
                // Each DTO is matched back to its entity by Id to collect its role ids.
                var userRoleIds = users.Where(u => u.Id == userDto.Id).SelectMany(u => u.Roles).Select(r => r.RoleId).ToList();
                var roles = userRoles.Where(r => userRoleIds.Any(ur => r.Id == ur)).ToList();
                userDto.RoleNames = roles.Select(r => r.Name).ToArray();
            }

            return userDtos;
        }

        public List<UserRoleDepartmentDto> GetUserRoleDepartments(long userId)
        {
            var userRoleDepartments = _userRoleDepartmentRepository.GetAllList(u => u.UserId == userId);

            // A user with no links gets an empty list.
            return base.ObjectMapper.Map<List<UserRoleDepartmentDto>>(userRoleDepartments);
        }

        public async Task UpdatePassword(UpdatePasswordInput input)
        {
            var user = await _userManager.GetUserByIdAsync(input.UserId);
            // The new hash is computed first but is stored only if the check below passes.
            var password = _passwordHasher.HashPassword(user, input.Password);

            // Any result other than Failed, including SuccessRehashNeeded, means the new password
            // equals the current one. A user with no stored password skips this check.
            if (user.Password != null && _passwordHasher.VerifyHashedPassword(user, user.Password, input.Password) != PasswordVerificationResult.Failed)
            {
                throw new UserFriendlyException(L("Error"), L("Validation_UpdatePasswordCanNotBeSame"));
            }

            user.Password = password;
            await _userManager.UpdateAsync(user);
        }


        private string GetExceptionTranslationKey(Exception e)
        {
            // Matching ignores case and surrounding spaces, and the first phrase found wins. With
            // no match, the empty key makes callers show the original message.
            var userFriendlyMessage = e.Message.Trim().ToLower();
            var translationKey = string.Empty;

            if (userFriendlyMessage.Contains("duplicate user name"))
            {
                translationKey = "User_Validation_DuplicateUsername";
            }
            else if (userFriendlyMessage.Contains("duplicate email"))
            {
                translationKey = "User_Validation_DuplicateEmail";
            }
            else if (userFriendlyMessage.Contains("can not rename admin user"))
            {
                translationKey = "User_Validation_CanNotRenameAdminUser";
            }

            return translationKey;
        }
    }
}
