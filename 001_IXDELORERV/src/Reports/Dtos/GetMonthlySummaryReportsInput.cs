/*
 * Carries only the date that monthly summary reports use.
 */
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetMonthlySummaryReportsInput
    {
        public DateTime Date { get; set; }
    }
}
