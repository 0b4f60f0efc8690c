/*
 * Serves the About page's view, with no model, to signed-in users only under ABP MVC
 * authorization.
 */
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Controllers;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class AboutController : ERVControllerBase
    {
        public ActionResult Index()
        {
            return View();
        }
    }
}
