/*
 * Carries only the day that daily reports are requested for.
 */
using System;

namespace IXDELOR.ERV.Reports.Dtos
{
    public class GetDailyReportsInput
    {
        public DateTime Date { get; set; }
    }
}
