/*
 * Pairs a holiday create-or-update input with an update flag.
 */
using IXDELOR.ERV.Holidays.Dtos;

namespace IXDELOR.ERV.Web.Models.Holidays
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateHolidayInput Holiday { get; set; }
    }
}
