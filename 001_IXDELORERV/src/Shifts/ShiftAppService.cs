/*
 * Stores shifts, their per-weekday ShiftDay rows and shift groups through repositories, and
 * computes per-employee, per-date shift calculations. GetShiftCalculations takes completed events
 * (passed in or fetched), resolves each employee's shift day per date through
 * GetEmployeeShiftDays, then hands that day's working-time events to a calculator chosen by shift
 * type. Resolution tries three sources in order: nearest shift start over all shift days when
 * automatic assignment is on, the same search within the employee's shift group, then the fixed
 * shift's row for the weekday. Shift create and update write one ShiftDay per requested day
 * number, all copied from a single day input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Abp.Application.Services.Dto;
using Abp.AutoMapper;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Events.Dtos;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using Microsoft.EntityFrameworkCore;

namespace IXDELOR.ERV.Shifts
{
    public class ShiftAppService : ERVAppServiceBase, IShiftAppService
    {
        private readonly IRepository<Shift> _shiftRepository;
        private readonly IRepository<ShiftDay> _shiftDayRepository;
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<ShiftGroup> _shiftGroupRepository;
        private readonly IEventAppService _eventAppService;

        public ShiftAppService(
            IRepository<Shift> shiftRepository,
            IRepository<ShiftDay> shiftDayRepository,
            IRepository<Employee> employeeRepository,
            IRepository<ShiftGroup> shiftGroupRepository,
            IEventAppService eventAppService)
        {
            _shiftRepository = shiftRepository;
            _shiftDayRepository = shiftDayRepository;
            _eventAppService = eventAppService;
            _employeeRepository = employeeRepository;
            _shiftGroupRepository = shiftGroupRepository;
        }

        public List<ShiftDto> GetShifts(GetShiftsInput input)
        {
            var entities = _shiftRepository.GetAll().ToList();
            return ObjectMapper.Map<List<ShiftDto>>(entities);
        }

        public ShiftDto GetShift(int id)
        {
            var entity = _shiftRepository.Get(id);
            return ObjectMapper.Map<ShiftDto>(entity);
        }

        public List<ShiftDayDto> GetShiftDays(int shiftId)
        {
            // GetAll is a query, so the ShiftId filter runs in the database before ToList.
            var entities = _shiftDayRepository.GetAll().Where(s => s.ShiftId == shiftId).ToList();
            return ObjectMapper.Map<List<ShiftDayDto>>(entities);
        }

        public void CreateShiftWithDays(CreateUpdateShiftWithDaysInput input)
        {
            var entity = ObjectMapper.Map<Shift>(input.CreateUpdateShiftInput);
            var shiftId = _shiftRepository.InsertAndGetId(entity);
            // Saving here persists the shift before any day row is inserted, so the key returned
            // by InsertAndGetId is the one every ShiftDay.ShiftId refers to.
            CurrentUnitOfWork.SaveChanges();

            foreach (var shiftDayNumber in input.ShiftDayNumbers)
            {
                // A fresh entity is mapped per day number, so all rows share the same day settings
                // and differ only in DayNumber; a repeated number in the input yields duplicate
                // rows.
                var shiftDayEntity = ObjectMapper.Map<ShiftDay>(input.CreateUpdateShiftDayInput);
                shiftDayEntity.ShiftId = shiftId;
                shiftDayEntity.DayNumber = shiftDayNumber;
                _shiftDayRepository.Insert(shiftDayEntity);
            };
        }

        public void UpdateShiftWithDays(CreateUpdateShiftWithDaysInput input)
        {
            // Loaded untracked so that the separately mapped shiftEntity with the same Id can be
            // attached by Update without clashing with an already tracked instance.
            var shift = _shiftRepository.GetAll().AsNoTracking().FirstOrDefault(d => d.Id == input.CreateUpdateShiftInput.Id);
            if (shift == null) throw new EntityNotFoundException();

            var shiftEntity = ObjectMapper.Map<Shift>(input.CreateUpdateShiftInput);
            shiftEntity.Id = shift.Id;
            // The stored ShiftTypeValue is kept, so an update cannot change the type of a shift
            // whatever the input holds.
            shiftEntity.ShiftTypeValue = shift.ShiftTypeValue;
            _shiftRepository.Update(shiftEntity);

            // Also untracked, for the same reason as the shift; this list drives both the
            // insert-or-update choice and the deletions below.
            var existingShiftDays = _shiftDayRepository.GetAll().AsNoTracking().Where(d => d.ShiftId == shift.Id).ToList();
            foreach (var shiftDayNumber in input.ShiftDayNumbers)
            {
                // Rows are matched by DayNumber only; if two stored rows share a number, only the
                // first is updated.
                var existingShiftDay = existingShiftDays.FirstOrDefault(s => s.DayNumber == shiftDayNumber);
                var shiftDayEntity = ObjectMapper.Map<ShiftDay>(input.CreateUpdateShiftDayInput);
                shiftDayEntity.ShiftId = shift.Id;
                shiftDayEntity.DayNumber = shiftDayNumber;

                // Example: stored days 1, 2, 3 and input 2, 3, 4 give an insert for 4, updates for
                // 2 and 3, and a delete for 1.
                if (existingShiftDay == null)
                {
                    _shiftDayRepository.Insert(shiftDayEntity);
                }
                else
                {
                    shiftDayEntity.Id = existingShiftDay.Id;
                    _shiftDayRepository.Update(shiftDayEntity);
                }
            }

            // delete days that are not in the days of the shift
            var shiftDaysToDelete = existingShiftDays.Where(s => input.ShiftDayNumbers.All(n => s.DayNumber != n));
            foreach (var shiftDayToDelete in shiftDaysToDelete)
            {
                _shiftDayRepository.Delete(shiftDayToDelete);
            }
        }

        public void Delete(int id)
        {
            _shiftRepository.Delete(id);
        }

        public List<ShiftCalculation> GetShiftCalculations(GetShiftCalculationsInput input)
        {
            var shiftCalculations = new List<ShiftCalculation>();
            // Events supplied by the caller are reused and passed on to GetEmployeeShiftDays, so
            // the event service is queried at most once here.
            var events = input.EmployeeEvents ?? _eventAppService.GetEmployeeEvents(new GetEmployeeEventsInput
            {
                EmployeeIds = input.EmployeeIds,
                BeginningDate = input.BeginningDate,
                EndingDate = input.EndingDate
            });
            var employeeShiftDays = GetEmployeeShiftDays(new GetEmployeeShiftDaysInput
            {
                EmployeeIds = input.EmployeeIds,
                BeginningDate = input.BeginningDate,
                EndingDate = input.EndingDate,
                EmployeeEvents = events
            });
            foreach (var employeeId in input.EmployeeIds)
            {
                foreach (var date in input.BeginningDate.EachDay(input.EndingDate))
                {
                    // Only completed events counted in working time feed the calculator; a date
                    // without any yields no calculation.
                    var relatedEvents = events.Where(e => 
                    e.EmployeeId == employeeId && 
                    e.Date.Date == date.Date &&
                    e.IsCompleted &&
                    e.EventIsCalculatedInWorkingTime).ToList();
                    if (relatedEvents.Count == 0) continue;
                    
                    // Matched by calendar date; null when no shift day was resolved for this
                    // employee and date.
                    var employeeShiftDay = employeeShiftDays.FirstOrDefault(e => e.EmployeeId == employeeId && e.Date.Date == date.Date);
                    var shiftDay = ObjectMapper.Map<ShiftDay>(employeeShiftDay); 
                    // The factory chooses the calculator from the resolved shift type, which is
                    // null when no shift day was found.
                    var shiftDayCalculator = ShiftCalculatorFactory.Create(employeeShiftDay?.ShiftType);
                    var shiftCalculation = shiftDayCalculator.Calculate(shiftDay, relatedEvents);
                    // A null result means the calculator produced nothing for this date, so no
                    // entry is added.
                    if (shiftCalculation == null) continue;
                    // Left null when the date had no resolved shift day.
                    shiftCalculation.ShiftId = shiftDay?.ShiftId;
                    shiftCalculation.EmployeeId = employeeId;
                    shiftCalculation.Date = date;
                    shiftCalculations.Add(shiftCalculation);
                }
            }

            return shiftCalculations;
        }


        private List<EmployeeShiftDayOutput> GetEmployeeShiftDays(GetEmployeeShiftDaysInput input)
        {
            // All shifts, days and groups are loaded once into memory; the per-employee, per-date
            // resolution below works on these lists only.
            var employees = _employeeRepository.GetAllList(e => input.EmployeeIds.Any(i => i == e.Id));
            var shifts = _shiftRepository.GetAllList();
            var shiftDays = _shiftDayRepository.GetAllList();
            var shiftGroups = _shiftGroupRepository.GetAllIncluding(s => s.ShiftGroupShifts).ToList();
            var events = input.EmployeeEvents ?? _eventAppService.GetEmployeeEvents(new GetEmployeeEventsInput
            {
                EmployeeIds = input.EmployeeIds,
                BeginningDate = input.BeginningDate,
                EndingDate = input.EndingDate
            });

            var employeeShiftDays = new List<EmployeeShiftDayOutput>();
           
            foreach (var employee in employees)
            {
                foreach (var date in input.BeginningDate.EachDay(input.EndingDate))
                {
                    ShiftDay resolvedShiftDay = null;

                    // Ordering by BeginningRecordTime makes the first event with a value the
                    // earliest record of the day.
                    var employeeEventsByDate = events.Where(e =>
                    e.EmployeeId == employee.Id &&
                    e.Date.Date == date.Date &&
                    e.IsCompleted).OrderBy(e => e.BeginningRecordTime).ToList();

                    // check if the employee has automatic shift assignment.
                    if (employee.AutomaticShiftAssignment && employeeEventsByDate.Any(e => e.BeginningRecordTime.HasValue))
                    {
                        // The time of day as fractional hours, e.g. 08:30 becomes 8.5.
                        var firstRecordTime = employeeEventsByDate.Where(d => d.BeginningRecordTime.HasValue)
                           .Select(d => d.BeginningRecordTime.Value.TimeOfDay.TotalHours).First();
                        // Candidates are every shift day with a start time, of any shift and any
                        // weekday; Tuple equality is by value, so Distinct drops exact duplicates
                        // only.
                        var shiftDayIdHours = shiftDays.Where(d => d.ShiftBeginningTime.HasValue).Select(d => new Tuple<int, double>(d.Id, d.ShiftBeginningTime.Value.TimeOfDay.TotalHours))
                           .Distinct().ToList();
                        if (shiftDayIdHours.Count > 0)
                        {
                            // Picks the smallest absolute hour difference; a first record at 7.75
                            // against starts 8.0 and 6.0 gives 0.25 and 1.75, so 8.0 wins. Ties
                            // keep the earlier item, and no wrap at midnight is applied, so 23.5
                            // against 0.5 counts as 23.
                            var cloesestShiftDay = shiftDayIdHours.OrderBy(x => Math.Abs(x.Item2 - firstRecordTime)).FirstOrDefault();
                            if (cloesestShiftDay != null)
                            {
                                resolvedShiftDay = shiftDays.First(s => s.Id == cloesestShiftDay.Item1);
                            }
                        }
                    }

                    // check if the employee has shift group.
                    if (resolvedShiftDay == null)
                    {
                        // Runs only when automatic assignment found nothing and the day has at
                        // least one recorded start time.
                        if (employee.ShiftGroupId.HasValue && employeeEventsByDate.Any(e => e.BeginningRecordTime.HasValue))
                        {
                            var employeeShiftGroup = shiftGroups.FirstOrDefault(s => s.Id == employee.ShiftGroupId.GetValueOrDefault());
                            if (employeeShiftGroup != null)
                            {
                                // Limits candidates to days of shifts linked to the employee's
                                // group, then applies the same nearest-start rule.
                                var shiftGroupShiftDays = shiftDays.Where(s => employeeShiftGroup.ShiftGroupShifts.Any(esg => esg.ShiftId == s.ShiftId)).ToList();
                                var firstRecordTime = employeeEventsByDate.Where(d => d.BeginningRecordTime.HasValue)
                                  .Select(d => d.BeginningRecordTime.Value.TimeOfDay.TotalHours).First();

                                var shiftDayIdHours = shiftGroupShiftDays.Where(d => d.ShiftBeginningTime.HasValue)
                                        .Select(d => new Tuple<int, double>(d.Id, d.ShiftBeginningTime.Value.TimeOfDay.TotalHours)).Distinct().ToList();

                                if (shiftDayIdHours.Count > 0)
                                {
                                    var cloesestShiftDay = shiftDayIdHours.OrderBy(x => Math.Abs(x.Item2 - firstRecordTime)).FirstOrDefault();
                                    if (cloesestShiftDay != null)
                                    {
                                        resolvedShiftDay = shiftGroupShiftDays.First(s => s.Id == cloesestShiftDay.Item1);
                                    }
                                }
                            }
                        }
                    }

                    // check if the employee has a fixed shift.
                    if (resolvedShiftDay == null)
                    {
                        // The fixed shift is the last fallback and needs no recorded events at
                        // all.
                        if (employee.ShiftId.HasValue)
                        {
                            var employeeShift = shifts.FirstOrDefault(s => s.Id == employee.ShiftId.GetValueOrDefault());
                            if (employeeShift != null)
                            {
                                // DayNumber is compared with DayOfWeek as an int, where Sunday is
                                // 0 and Saturday is 6.
                                resolvedShiftDay = shiftDays.FirstOrDefault(s => 
                                s.ShiftId == employeeShift.Id &&
                                s.DayNumber == (int)date.DayOfWeek);
                            }
                        }
                    }

                    // Dates with no resolved day get no entry, which is why GetShiftCalculations
                    // can see a null shift day.
                    if (resolvedShiftDay != null)
                    {
                        var shift = shifts.First(s => s.Id == resolvedShiftDay.ShiftId);
                        var employeeShiftDay = ObjectMapper.Map<EmployeeShiftDayOutput>(resolvedShiftDay);
                        employeeShiftDay.EmployeeId = employee.Id;
                        employeeShiftDay.Date = date;
                        // The type comes from the parent shift, since the calculation factory
                        // needs it per day.
                        employeeShiftDay.ShiftType = shift.ShiftType;

                        employeeShiftDays.Add(employeeShiftDay);
                    }
                }
            }

            return employeeShiftDays;
        }

        public List<ShiftGroupListDto> GetShiftGroupList(GetShiftGroupListInput input)
        {
            var shifts = _shiftGroupRepository.GetAll()
                .Include(s => s.ShiftGroupShifts)
                .ThenInclude(sgs => sgs.Shift)
                .ToList();

            return new List<ShiftGroupListDto>(shifts.MapTo<List<ShiftGroupListDto>>());
        }

        public ShiftGroupDto GetShiftGroup(EntityDto input)
        {
            // First throws InvalidOperationException when no group has this Id.
            var shift = _shiftGroupRepository.GetAllIncluding(s => s.ShiftGroupShifts).First(s => s.Id == input.Id);

            return shift.MapTo<ShiftGroupDto>();
        }

        public void CreateShiftGroup(CreateUpdateShiftGroupInput input)
        {
            var shift = new ShiftGroup(input.Name, input.ShiftIds);
            _shiftGroupRepository.Insert(shift);
        }

        public void UpdateShiftGroup(CreateUpdateShiftGroupInput input)
        {
            // The link collection is included so SetShifts works on the group's current shift
            // links; First throws when the Id is unknown.
            var shift = _shiftGroupRepository.GetAllIncluding(s => s.ShiftGroupShifts).First(s => s.Id == input.Id);
            shift.SetName(input.Name);
            shift.SetShifts(input.ShiftIds);

            _shiftGroupRepository.Update(shift);
        }

        public void DeleteShiftGroup(EntityDto input)
        {
            _shiftGroupRepository.Delete(input.Id);
        }
    }
}
