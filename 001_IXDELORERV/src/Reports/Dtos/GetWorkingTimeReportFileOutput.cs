/*
 * A report file's content stream together with its file name.
 */
using System.IO;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetWorkingTimeReportFileOutput
    {
        public Stream Stream { get; set; }
        public string FileName { get; set; }
    }
}
