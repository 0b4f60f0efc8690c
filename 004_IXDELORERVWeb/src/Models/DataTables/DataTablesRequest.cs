/*
 * Carries the DataTables draw counter, first row offset and page length.
 */
namespace IXDELOR.ERV.Web.Models.DataTables
{
    public class DataTablesRequest
    {
        public int Draw { get; set; }
        public int Start { get; set; }
        public int Length { get; set; }
    }
}
