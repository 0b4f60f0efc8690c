/*
 * Two feature-list models: one also carries an uploaded file and optional download and upload
 * flags, and the other holds only the list.
 */
using System.Collections.Generic;
using IXDELOR.ERV.ApplicationSettings.Dtos;
using Microsoft.AspNetCore.Http;

namespace IXDELOR.ERV.Web.Models.Application
{
    public class FeaturesViewModel
    {
        public List<FeatureDto> Features { get; set; }

        public IFormFile File { get; set; }

        public bool? FileDownload { get; set; }

        public bool? FileUpload { get; set; }
    }

    public class IndexViewModel
    {
        public List<FeatureDto> Features { get; set; }
    }
}
