/*
 * Contract for gathering script URLs during a request, reading them back, and rendering them as
 * Razor output.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Razor;

namespace IXDELOR.ERV.Web.Resources
{
    public interface IWebResourceManager
    {
        void AddScript(string url, bool addMinifiedOnProd = true);
        IReadOnlyList<string> GetScripts();
        HelperResult RenderScripts();
    }
}
