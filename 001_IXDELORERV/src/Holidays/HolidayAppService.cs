/*
 * Manages holidays through one repository and the object mapper. Single-item reads throw for an
 * unknown id, and updates are saved by the unit of work after the input is mapped onto the loaded
 * entity.
 */
using System.Collections.Generic;
using System.Linq;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Holidays.Dtos;

namespace IXDELOR.ERV.Holidays
{
    public class HolidayAppService : ERVAppServiceBase, IHolidayAppService
    {
        private readonly IRepository<Holiday> _holidayRepository;

        public HolidayAppService(IRepository<Holiday> holidayRepository)
        {
            _holidayRepository = holidayRepository;
        }

        public List<HolidayDto> GetHolidays(GetHolidaysInput input)
        {
            // OrderBy runs in the query before ToList, so the list comes back with the earliest
            // date first.
            return ObjectMapper.Map<List<HolidayDto>>(_holidayRepository.GetAll().OrderBy(h => h.Date).ToList());
        }

        public HolidayDto GetHoliday(int id)
        {
            return ObjectMapper.Map<HolidayDto>(_holidayRepository.Get(id));
        }

        public void Create(CreateUpdateHolidayInput input)
        {
            _holidayRepository.Insert(ObjectMapper.Map<Holiday>(input));
        }

        public void Update(CreateUpdateHolidayInput input)
        {
            var holiday = _holidayRepository.Get(input.Id);
            ObjectMapper.Map(input, holiday);
        }

        public void Delete(int id)
        {
            _holidayRepository.Delete(id);
        }
    }
}
