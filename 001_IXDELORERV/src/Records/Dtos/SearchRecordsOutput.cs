/*
 * One page of grid rows, with the total of the filtered query and the total of all stored records.
 */
using System.Collections.Generic;

namespace IXDELOR.ERV.Records.Dtos
{
    public class SearchRecordsOutput
    {
        public List<SearchRecordsDto> Records { get; set; }
        public int AllRecordsCount { get; set; }
        public int FilteredRecordsCount { get; set; }
    }
}
