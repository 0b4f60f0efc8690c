using Abp.AspNetCore.Mvc.Controllers;
using IXDELOR.ERV.Web.Filters;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Controllers
{
    /// <summary>
    /// Base of the site's controllers: texts come from the ERV localization source, and the form
    /// filters act on these pages only, not on ABP's API controllers. Their order puts them outside
    /// ABP's global filters, so an invalid form is shown again before ABP's validation throws.
    /// </summary>
    [TypeFilter(typeof(ActionHandlingFilter), Order = -1)]
    [TypeFilter(typeof(ExceptionHandlingFilter), Order = -1)]
    public abstract class ERVControllerBase : AbpController
    {
        protected ERVControllerBase()
        {
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }
    }
}
