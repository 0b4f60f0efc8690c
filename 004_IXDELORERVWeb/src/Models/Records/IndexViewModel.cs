/*
 * Holds record search parameters, a flag for showing a download message, and an optional last
 * record date and device id.
 */
using System;
using IXDELOR.ERV.Records.Dtos;

namespace IXDELOR.ERV.Web.Models.Records
{
    public class IndexViewModel
    {
        public SearchRecordsInput SearchParams { get; set; }

        public bool ShowDownloadMessage { get; set; }

        public DateTime? LastRecordDate { get; set; }

        public int? DeviceId { get; set; }
    }
}
