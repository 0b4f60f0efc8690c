/*
 * Stores a view name and its model in the per-request HttpContext.Items so a later stage of the
 * same request can read them back.
 */
using Microsoft.AspNetCore.Http;

namespace IXDELOR.ERV.Web.Extensions
{
    public static class HttpContextExtensions
    {
        public static void SetViewAndViewModelItem(this HttpContext ctx, string viewName, object viewModel)
        {
            // Items.Add throws on an existing key, so a second call in one request fails.
            ctx.Items.Add("ViewName", viewName);
            ctx.Items.Add("ViewModel", viewModel);
        }

        public static string GetViewNameItem(this HttpContext ctx)
        {
            return ctx.Items["ViewName"] != null ? ctx.Items["ViewName"].ToString() : string.Empty;
        }

        public static object GetViewModelItem(this HttpContext ctx)
        {
            return ctx.Items["ViewModel"];
        }
    }
}
