/*
 * Handles user administration for holders of Pages.Users. It lists users with localized role
 * names, and its create and edit forms pick roles, plus departments under each role, through
 * checkboxes. The GET actions build the checkbox grid from all roles and departments. The POST
 * actions check the ticked boxes, copy them onto the user DTO through the view model, call the
 * user service, and redirect to the list with a flash message. Role and department rules are
 * enforced only in ValidateRoleAndOptions, which both POST actions call first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Abp.Application.Services.Dto;
using Abp.AspNetCore.Mvc.Authorization;
using Abp.UI;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Departments;
using IXDELOR.ERV.Departments.Dtos;
using IXDELOR.ERV.Roles;
using IXDELOR.ERV.Roles.Dto;
using IXDELOR.ERV.Users;
using IXDELOR.ERV.Users.Dto;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Users;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize("Pages.Users")]
    public class UsersController : ERVControllerBase
    {
        private readonly IUserAppService _userAppService;
        private readonly IRoleAppService _roleAppService;
        private readonly IDepartmentAppService _departmentAppService;

        public UsersController(IUserAppService userAppService, IRoleAppService roleAppService, IDepartmentAppService departmentAppService)
        {
            _userAppService = userAppService;
            _roleAppService = roleAppService;
            _departmentAppService = departmentAppService;
        }

        public IActionResult Index()
        {
            var model = new IndexViewModel
            {
                Users = _userAppService.GetUsers(new GetUsersInput())
            };

            // Role names are replaced in place with localized text before the view renders them.
            foreach (var user in model.Users.Items)
            {
                user.RoleNames = TranslateRoleNames(user.RoleNames);
            }

            return View(model);
        }

        public IActionResult New()
        {
            var model = new NewEditViewModel()
            {
                IsUpdate = false,
                User = new CreateUpdateUserDto()
                {
                    IsActive = true
                }
            };

            // A new user has no roles or saved role-department pairs, so every role and department
            // box starts unticked.
            SetCheckBoxItems(model, null, null);

            return View(model);
        }

        [HttpPost]
        public async Task<IActionResult> New(NewEditViewModel model)
        {
            // Only creation demands a password. The edit post has no such check.
            if (string.IsNullOrWhiteSpace(model.User.Password))
            {
                throw new UserFriendlyException("", "Lozinka je obavezno polje");
            }

            // Validation runs before the checkbox state is copied onto the DTO, so an invalid
            // selection throws before the service is called.
            ValidateRoleAndOptions(model);

            // Both copies must happen before CreateAsync, which receives only model.User.
            model.SetUserRoleNamesFromCheckboxItems();
            model.SetUserRoleDepartmentsFromCheckboxItems();

            await _userAppService.CreateAsync(model.User);

            this.SetSuccessMessage(L("Message_UserCreateSucces"));

            return RedirectToAction("Index");
        }

        public async Task<IActionResult> Edit(long id)
        {
            var user = await _userAppService.GetAsync(new EntityDto<long>(id));
            // Saved role-department pairs are read separately so that the department boxes under
            // each role can be ticked.
            var userRoleDepartments = _userAppService.GetUserRoleDepartments(id);

            var model = new NewEditViewModel
            {
                IsUpdate = true,
                User = ObjectMapper.Map<CreateUpdateUserDto>(user)
            };

            SetCheckBoxItems(model, user, userRoleDepartments);

            return View(model);
        }

        [HttpPost]
        public async Task<IActionResult> Edit(long id, NewEditViewModel model)
        {
            ValidateRoleAndOptions(model);

            // The id comes from the route and overwrites the DTO's id, so the record updated is
            // the one in the URL.
            model.User.Id = id;

            model.SetUserRoleNamesFromCheckboxItems();
            model.SetUserRoleDepartmentsFromCheckboxItems();

            var result = await _userAppService.UpdateAsync(model.User);
            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction("Index");
        }

        /// <summary>
        /// A refused delete (the user admin) is shown on the list, which the form was posted from.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Delete(long id)
        {
            // Only UserFriendlyException is turned into a message. Any other failure propagates.
            try
            {
                await _userAppService.DeleteAsync(new EntityDto<long>(id));
                this.SetSuccessMessage(L("Message_UserDeleteSuccess"));
            }
            catch (UserFriendlyException ex)
            {
                this.SetDangerMessage(ex.Message);
            }

            return RedirectToAction("Index");
        }

        /// <summary>
        /// Each name maps to the localized string under the key "Role_" plus the name, so Admin
        /// becomes the text for Role_Admin. The order and count of names are kept.
        /// </summary>
        private string[] TranslateRoleNames(string[] roleNames)
        {
            return roleNames.Select(roleName =>
            {
                return L("Role_" + roleName);
            }).ToArray();
        }

        /// <summary>
        /// Builds one role checkbox per role. A role box is ticked when the user's role names
        /// contain that role's normalized name. Each role except the one named Admin gets one
        /// option per department, ticked when a saved pair matches both the role id and the
        /// department id. With user and pairs null, as on a new form, nothing is ticked. Roles are
        /// fetched with no page limit and read through .Result.
        /// </summary>
        private void SetCheckBoxItems(NewEditViewModel model, UserDto user, List<UserRoleDepartmentDto> userRoleDepartments)
        {
            var departments = _departmentAppService.GetDepartments(new GetDepartmentsInput());
            var roles = _roleAppService.GetAllAsync(new PagedResultRequestDto { MaxResultCount = int.MaxValue }).Result.Items.ToList();
            
            model.RoleCheckboxItems = new List<RoleCheckboxItem>();

            foreach (var role in roles)
            {
                var roleItem = new RoleCheckboxItem()
                {
                    IsChecked = user != null ? user.RoleNames.Any(r => r == role.NormalizedName) : false,
                    RoleId = role.Id,
                    NormalizedName = role.NormalizedName,
                    RoleOptions = new List<RoleOptionCheckboxItem>()
                };

                model.RoleCheckboxItems.Add(roleItem);

                if (role.Name != "Admin")
                {
                    foreach (var department in departments)
                    {
                        roleItem.RoleOptions.Add(new RoleOptionCheckboxItem()
                        {
                            IsChecked = userRoleDepartments != null ? userRoleDepartments.Any(u => u.RoleId == role.Id && u.DepartmentId == department.Id) : false,
                            OptionId = department.Id
                        });
                    }
                }
            }
        }

        private void ValidateRoleAndOptions(NewEditViewModel model)
        {
            // All returns true on an empty list, so a form with no role items at all is rejected
            // too.
            if (model.RoleCheckboxItems.All(r => !r.IsChecked))
            {
                throw new UserFriendlyException(L("Error"), L("Validation_User_RequiredAtLeastOneRole"));
            }

            // A ticked role with a non-null option list needs at least one ticked department.
            // Ticking a role but none of its departments throws here, while a null option list
            // skips the check.
            if (model.RoleCheckboxItems.Any(r => r.IsChecked && r.RoleOptions != null && r.RoleOptions.All(ro => !ro.IsChecked)))
            {
                throw new UserFriendlyException(L("Error"), L("Validation_User_RequiredAtLeastOneRoleOption"));
            }
        }
    }
}
