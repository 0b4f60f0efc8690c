/*
 * Renders error pages: Index shows details of the exception caught by the exception handling
 * middleware, and PageNotFound shows the not-found view.
 */
using Abp.AspNetCore.Mvc.Controllers;
using Abp.Web.Models;
using Abp.Web.Mvc.Models;

using Microsoft.AspNetCore.Diagnostics;
using Microsoft.AspNetCore.Mvc;
using System;

namespace IXDELOR.ERV.Web.Controllers
{
    public class ErrorController : AbpController
    {
        private readonly IErrorInfoBuilder _errorInfoBuilder;

        public ErrorController(IErrorInfoBuilder errorInfoBuilder)
        {
            _errorInfoBuilder = errorInfoBuilder;
        }

        public ActionResult Index()
        {
            var exHandlerFeature = HttpContext.Features.Get<IExceptionHandlerFeature>();
            // The feature is present only when the exception handler re-executes the request; a
            // direct visit gets a placeholder exception, so the view still has something to show.
            var ex = exHandlerFeature != null
                    ? exHandlerFeature.Error
                    : new Exception("Unhandled exception!");

            return View("Error", new ErrorViewModel(_errorInfoBuilder.BuildForException(ex), ex));
        }

        /// <summary>
        /// The status code pages re-execute here for every address that has no page.
        /// </summary>
        [ActionName("NotFound")]
        public ActionResult PageNotFound()
        {
            return View("NotFound");
        }
    }
}
