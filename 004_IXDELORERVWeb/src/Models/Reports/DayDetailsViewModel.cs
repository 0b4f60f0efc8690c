/*
 * Wraps a single day-details DTO.
 */
using IXDELOR.ERV.Reports.Dtos;

namespace IXDELOR.ERV.Web.Models.Reports
{
    public class DayDetailsViewModel
    {
        public DayDetailsDto Details { get; set; }
    }
}
