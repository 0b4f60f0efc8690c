/*
 * Filters, paging and sorting for SearchRecords. Dates are compared by day only. OrderField must
 * name a SearchRecordsDto property or the rows stay unsorted.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Records.Dtos
{
    public class SearchRecordsInput
    {
        public string EmployeeNameAndSurname { get; set; }

        [DataType(DataType.Text)]
        public DateTime? BeginningDate { get; set; }

        [DataType(DataType.Text)]
        public DateTime? EndingDate { get; set; }

        /// <summary>
        /// SearchRecords passes this straight to Skip, so it is a row offset: 20 with PageLength 10
        /// returns rows 21 to 30.
        /// </summary>
        public int PageNumber { get; set; }

        public int PageLength { get; set; }

        public string OrderField { get; set; }

        public bool OrderByDescending { get; set; }
    }
}
