/*
 * Serves the MVC sign-in pages. LogInManager checks the credentials and returns an identity,
 * SignInManager turns it into the sign-in, and each refusal becomes a UserFriendlyException for
 * the base controller's filters to show on the form. The settings page changes the current user's
 * password through IUserAppService, taking the user id from the session rather than the form.
 */
using System.Threading.Tasks;
using Abp.AspNetCore.Mvc.Authorization;
using Abp.Authorization.Users;
using Abp.Runtime.Session;
using Abp.UI;
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Identity;
using IXDELOR.ERV.Users;
using IXDELOR.ERV.Users.Dto;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Account;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    /// <summary>
    /// Sign-in and sign-out, and the signed-in user's own password change.
    /// </summary>
    public class AccountController : ERVControllerBase
    {
        private readonly LogInManager _logInManager;
        private readonly SignInManager _signInManager;
        private readonly IUserAppService _userAppService;

        public AccountController(LogInManager logInManager, SignInManager signInManager, IUserAppService userAppService)
        {
            _logInManager = logInManager;
            _signInManager = signInManager;
            _userAppService = userAppService;
        }

        /// <summary>
        /// An empty returnUrl travels through the form in the view model, and the POST then sends
        /// the user to Home/Index.
        /// </summary>
        public IActionResult Login(string returnUrl = "")
        {
            return View(new LoginViewModel { ReturnUrl = returnUrl });
        }

        /// <summary>
        /// An empty field re-shows the form through ActionHandlingFilter; a refused sign-in through
        /// ExceptionHandlingFilter, with the reason.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> Login(LoginViewModel model)
        {
            // LoginAsync only checks the credentials. Nothing is signed in until SignInAsync
            // below, which is reached only on Success.
            var loginResult = await _logInManager.LoginAsync(model.UsernameOrEmailAddress, model.Password);

            switch (loginResult.Result)
            {
                case AbpLoginResultType.Success:
                    break;
                // An unknown name and a wrong password get the same message, so the reply does not
                // tell which one was wrong.
                case AbpLoginResultType.InvalidUserNameOrEmailAddress:
                case AbpLoginResultType.InvalidPassword:
                    throw new UserFriendlyException(L("Error"), L("Login_InvalidUserNameOrPassword"));
                case AbpLoginResultType.UserIsNotActive:
                    throw new UserFriendlyException(L("Error"), L("Login_UserIsNotActive"));
                // Every other result, such as a locked-out user or an unconfirmed email, gets the
                // generic failure text.
                default:
                    throw new UserFriendlyException(L("Error"), L("Login_Failed"));
            }

            await _signInManager.SignInAsync(loginResult.Identity, model.RememberMe);

            // Only a local return URL is followed. An absolute URL to another host, or an empty
            // one, falls back to Home/Index.
            if (!string.IsNullOrEmpty(model.ReturnUrl) && Url.IsLocalUrl(model.ReturnUrl))
            {
                return Redirect(model.ReturnUrl);
            }

            return RedirectToAction("Index", "Home");
        }

        public async Task<IActionResult> Logout()
        {
            // After signing out, the user lands on the login form again.
            await _signInManager.SignOutAsync();

            return RedirectToAction(nameof(Login));
        }

        /// <summary>
        /// Where the sign-in cookie sends a signed-in user whom a page refuses.
        /// </summary>
        public IActionResult AccessDenied()
        {
            return View();
        }

        /// <summary>
        /// Both the GET and the POST of this page need the Pages.Users permission.
        /// </summary>
        [AbpMvcAuthorize("Pages.Users")]
        public IActionResult Settings()
        {
            return View(new SettingsViewModel { UpdatePassword = new UpdatePasswordInput() });
        }

        [AbpMvcAuthorize("Pages.Users")]
        [HttpPost]
        public async Task<IActionResult> Settings(SettingsViewModel model)
        {
            // The id comes from the session, so any posted UserId is overwritten and the password
            // changed is always the caller's.
            model.UpdatePassword.UserId = AbpSession.GetUserId();
            await _userAppService.UpdatePassword(model.UpdatePassword);

            this.SetSuccessMessage(L("Message_PasswordUpdateSuccess"));

            // Redirecting after the post means a browser refresh does not send the password change
            // again.
            return RedirectToAction(nameof(Settings));
        }
    }
}
