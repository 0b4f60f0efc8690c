using Abp.AspNetCore.Mvc.Views;

namespace IXDELOR.ERV.Web.Views
{
    /// <summary>
    /// Base of the views: L() reads the ERV localization source.
    /// </summary>
    public abstract class ERVRazorPage<TModel> : AbpRazorPage<TModel>
    {
        protected ERVRazorPage()
        {
            LocalizationSourceName = ERVConsts.LocalizationSourceName;
        }
    }
}
