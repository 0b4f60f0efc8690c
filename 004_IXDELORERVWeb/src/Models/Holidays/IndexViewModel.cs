/*
 * Holds a list of holiday DTOs, with no logic of its own.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Holidays.Dtos;

namespace IXDELOR.ERV.Web.Models.Holidays
{
    public class IndexViewModel
    {
        public List<HolidayDto> Holidays { get; set; }
    }
}
