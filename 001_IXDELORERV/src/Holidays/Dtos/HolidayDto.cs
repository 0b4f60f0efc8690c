/*
 * Read model of a holiday: its id, name and date, mapped from Holiday.
 */
using System;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Holidays.Dtos
{
    [AutoMapFrom(typeof(Holiday))]
    public class HolidayDto : EntityDto
    {
        public string Name { get; set; }

        public DateTime Date { get; set; }
    }
}
