/*
 * Sends a signed-in user who opens the home page on to the Index action of the Employees
 * controller.
 */
using System;
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Controllers;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class HomeController : ERVControllerBase
    {
        public ActionResult Index()
        {
            return RedirectToAction("Index", "Employees");
        }
    }
}
