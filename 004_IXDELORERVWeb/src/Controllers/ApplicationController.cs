using System.IO;
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.ApplicationSettings;
using IXDELOR.ERV.ApplicationSettings.Dtos;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Application;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Controllers
{
    /// <summary>
    /// The licence limits: raised values give an upgrade request file, and a signed upgrade file
    /// applies new limits.
    /// </summary>
    [AbpMvcAuthorize]
    public class ApplicationController : ERVControllerBase
    {
        private readonly IApplicationSettingsService _applicationSettingsService;

        public ApplicationController(IApplicationSettingsService applicationSettingsService)
        {
            _applicationSettingsService = applicationSettingsService;
        }

        public IActionResult Index()
        {
            var model = new FeaturesViewModel
            {
                Features = _applicationSettingsService.GetFeatures()
            };

            return View(model);
        }

        /// <summary>
        /// The download button posts FileDownload, the upload button FileUpload; refusals re-render
        /// the form with their message.
        /// </summary>
        [HttpPost]
        public IActionResult Index(FeaturesViewModel model)
        {
            if (model.FileDownload == true)
            {
                var output = _applicationSettingsService.GenerateUpgradeFile(model.Features);
                return File(output.Stream, "text/plain", output.FileName);
            }

            using (var stream = new MemoryStream())
            {
                model.File?.CopyTo(stream);
                _applicationSettingsService.ProcessUpgradeFile(new ProcessUpgradeFileInput { Bytes = stream.ToArray() });
            }

            this.SetSuccessMessage(L("Feature_Message_UpgradeSuccess"));

            return RedirectToAction(nameof(Index));
        }
    }
}
