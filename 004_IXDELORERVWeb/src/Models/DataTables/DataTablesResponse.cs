using System.Collections;

namespace IXDELOR.ERV.Web.Models.DataTables
{
    /// <summary>
    /// DataTables reply: the echoed draw counter, the total and filtered counts and one page of rows.
    /// </summary>
    public class DataTablesResponse
    {
        public int Draw { get; }

        public int RecordsTotal { get; }

        public int RecordsFiltered { get; }

        public IEnumerable Data { get; }

        public DataTablesResponse(int draw, int recordsTotal, int recordsFiltered, IEnumerable data)
        {
            Draw = draw;
            RecordsTotal = recordsTotal;
            RecordsFiltered = recordsFiltered;
            Data = data;
        }
    }
}
