/*
 * Declares the holiday service: list with input, read by id, create, update and delete by id.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Holidays.Dtos;

namespace IXDELOR.ERV.Holidays
{
    public interface IHolidayAppService : IApplicationService
    {
        List<HolidayDto> GetHolidays(GetHolidaysInput input);

        HolidayDto GetHoliday(int id);

        void Create(CreateUpdateHolidayInput input);

        void Update(CreateUpdateHolidayInput input);

        void Delete(int id);
    }
}
