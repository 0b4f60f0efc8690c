using Abp.AspNetCore.Mvc.Controllers;

namespace IXDELOR.ERV.Controllers
{
    /// <summary>
    /// Base of the site's controllers: texts come from the ERV localization source.
    /// </summary>
    public abstract class ERVControllerBase : AbpController
    {
        protected ERVControllerBase()
        {
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }
    }
}
