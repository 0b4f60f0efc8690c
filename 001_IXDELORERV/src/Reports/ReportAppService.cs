/*
 * Builds attendance and working-time reports from employee events, shift calculations, device
 * records, holidays and stored working-time rows, and also writes or deletes stored working-time
 * rows in bulk. The period-based report methods fetch their data for the whole range up front.
 * They then walk employees and days in memory, filtering the fetched lists for each slice and
 * handing it to DailyReportGenerator or WorkingTimeReportGenerator. GetWorkingTimeReportFile
 * reuses GetWorkingTimeReports and passes its rows on to file generation. AutoFillWorkingTime and
 * UndoAutoFilledWorkingTime gather employee ids the same way and act on stored rows within the
 * given date range. Nothing is kept between calls except the injected repositories and services.
 */
using IXDELOR.ERV.Authorization;
using IXDELOR.ERV.Holidays;
using IXDELOR.ERV.Reports.Dtos;
using Abp.Authorization;
using Abp.Domain.Entities;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Employees;
using IXDELOR.ERV.Employees.Dtos;
using IXDELOR.ERV.Events.Dtos;
using System;
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Common.Extensions;
using IXDELOR.ERV.Events;
using IXDELOR.ERV.Reports.Generators;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Shifts;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using Abp.Extensions;

namespace IXDELOR.ERV.Reports
{
    public class ReportAppService : ERVAppServiceBase, IReportAppService
    {
        /// <summary>
        /// Repositories are used for direct entity reads and writes: employees with their company,
        /// holidays, stored working-time rows, raw device records and shift names.
        /// </summary>
        private readonly IRepository<Employee> _employeeRepository;
        private readonly IRepository<Holiday> _holidayRepository;
        private readonly IRepository<WorkingTimeReport> _workingTimeReportRepository;
        private readonly IRepository<Record> _recordRepository;
        private readonly IRepository<Shift> _shiftRepository;

        /// <summary>
        /// Application services supply the employee list, events already built for an employee and
        /// period, and shift calculations. The reports reuse these results instead of querying the
        /// underlying tables themselves.
        /// </summary>
        private readonly IEmployeeAppService _employeeAppService;
        private readonly IEventAppService _eventAppService;
        private readonly IShiftAppService _shiftAppService;

        public ReportAppService(
            IRepository<Employee> employeeRepository,
            IRepository<Holiday> holidayRepository,
            IRepository<WorkingTimeReport> workingTimeReportRepository,
            IRepository<Record> recordRepository,
            IRepository<Shift> shiftRepository,
            IEmployeeAppService employeeAppService,
            IEventAppService eventAppService,
            IShiftAppService shiftAppService)
        {
            _employeeRepository = employeeRepository;
            _holidayRepository = holidayRepository;
            _workingTimeReportRepository = workingTimeReportRepository;
            _recordRepository = recordRepository;
            _shiftRepository = shiftRepository;
            _employeeAppService = employeeAppService;
            _eventAppService = eventAppService;
            _shiftAppService = shiftAppService;
        }

        /// <summary>
        /// Produces one daily report for every employee on input.Date. If the employee list is
        /// empty, the result is an empty list and no event query is made.
        /// </summary>
        public List<DailyReportDto> GetDailyReports(GetDailyReportsInput input)
        {
            var reports = new List<DailyReportDto>();

            // The input is empty, so the employee list is whatever GetEmployees returns with no
            // filter set.
            var employees = _employeeAppService.GetEmployees(new Devices.Dtos.GetEmployeesInput());
            if (employees.Count == 0) return reports;
            var employeeIds = employees.Select(e => e.Id).ToList();
            // Events for all employees are fetched in a single call bounded to the one day.
            // Beginning and ending date are both input.Date.
            var employeeEventInput = new GetEmployeeEventsInput
            {
                EmployeeIds = employeeIds,
                BeginningDate = input.Date,
                EndingDate = input.Date
            };
            var events = _eventAppService.GetEmployeeEvents(employeeEventInput);

            foreach (var employee in employees)
            {
                // Only the employee id is filtered here, because the event query above is already
                // limited to input.Date.
                var dailyEvents = events.Where(e => e.EmployeeId == employee.Id).ToList();

                var generator = new DailyReportGenerator();
                // An employee with no events still gets a report, built from an empty event list.
                var report = generator.Generate(employee, dailyEvents, input.Date);

                reports.Add(report);
            }

            return reports;
        }

        /// <summary>
        /// Collects everything shown for one employee on one day: events, the shift calculation,
        /// raw records with a validity flag, and the shift name.
        /// </summary>
        public DayDetailsDto GetDayDetails(GetDayDetailsInput input)
        {
            // Get on the repository is used here, so an unknown EmployeeId surfaces from that call
            // before any events are loaded.
            Employee employee = _employeeRepository.Get(input.EmployeeId);

            var inputEmployeeEvents = new GetEmployeeEventsInput();
            inputEmployeeEvents.EmployeeIds = new List<int>() { employee.Id };
            inputEmployeeEvents.BeginningDate = input.Date;
            inputEmployeeEvents.EndingDate = input.Date;
            var employeeEvents = _eventAppService.GetEmployeeEvents(inputEmployeeEvents);

            // The events just loaded are passed into the shift calculation. The calculation works
            // on the same event set the report displays.
            var inputShiftCalculations = new GetShiftCalculationsInput
            {
                BeginningDate = input.Date,
                EndingDate = input.Date,
                EmployeeIds = new List<int>() { employee.Id },
                EmployeeEvents = employeeEvents
            };

            var calculations = _shiftAppService.GetShiftCalculations(inputShiftCalculations);

            // Keeps only records whose creation day equals input.Date, sorted by creation time.
            // Device and attendance status are loaded with them so the mapping can read those
            // values.
            var rawRecords = _recordRepository.GetAllIncluding(r => r.Device, r => r.AttendanceStatus)
                .Where(r => r.EmployeeId == employee.Id && r.CreationTime.Date >= input.Date && r.CreationTime.Date <= input.Date)
                .OrderBy(r => r.CreationTime)
                .ToList();

            var records = ObjectMapper.Map<List<DayDetailsRecord>>(rawRecords);

            foreach (var record in records)
            {
                // A record counts as used when some event begins or ends at exactly its
                // CreationTime. Any other record is flagged IsInvalid. For example, with events
                // built from records at 08:00 and 16:00, a third record at 12:00 matches neither
                // end and is marked invalid.
                var employeeEvent = employeeEvents.FirstOrDefault(e =>
                    e.BeginningRecordTime == record.CreationTime || e.EndingRecordTime == record.CreationTime);

                if (employeeEvent == null)
                {
                    record.IsInvalid = true;
                }
            }

            var report = new DayDetailsDto
            {
                Date = input.Date,
                EmployeeId = employee.Id,
                EmployeeNameAndSurname = employee.NameAndSurname,
                Events = employeeEvents,
                Records = records
            };

            // The null-conditional makes a null result behave like an empty one, leaving
            // ShiftCalculation and ShiftName unset.
            if (calculations?.Count > 0)
            {
                // Single expects exactly one calculation for one employee and one day, and throws
                // if more than one is returned.
                ShiftCalculation calculation = calculations.Single();
                // A calculation without a ShiftId yields a null shift, so ShiftName stays null.
                Shift shift = calculation.ShiftId.HasValue ?
                    _shiftRepository.Get(calculation.ShiftId.Value) :
                    null;

                report.ShiftCalculation = calculation;
                report.ShiftName = shift?.Name;
            }

            return report;
        }

        /// <summary>
        /// Builds one employee's report for the calendar month containing input.Date, with a daily
        /// report for every day of that month and running totals.
        /// </summary>
        public MonthlyReportDto GetMonthlyReport(GetMonthlyReportInput input)
        {
            var year = input.Date.Year;
            var month = input.Date.Month;
            var beginningDate = new DateTime(year, month, 1); ;
            // Month end is derived by moving to the first of the next month and stepping back one
            // day. For any day in April, the range is April 1 to April 30.
            var endingDate = new DateTime(year, month, 1).AddMonths(1).AddDays(-1);
            var employee = _employeeAppService.GetEmployee(input.EmployeeId);

            var report = new MonthlyReportDto
            {
                BeginningDate = beginningDate,
                EndingDate = endingDate,
                EmployeeId = employee.Id,
                EmployeeNameAndSurname = employee.NameAndSurname,
                DailyReports = new List<DailyReportDto>()
            };

            var inputEmployeeEvents = new GetEmployeeEventsInput
            {
                EmployeeIds = new List<int>() { employee.Id },
                BeginningDate = beginningDate,
                EndingDate = endingDate
            };

            var events = _eventAppService.GetEmployeeEvents(inputEmployeeEvents);

            // Iterates over every calendar day, including days without events, so the DailyReports
            // count always equals the number of days in the month.
            foreach (DateTime day in beginningDate.EachDay(endingDate))
            {
                var dayEvents = events.Where(e => e.Date.Date == day.Date).ToList();
                var generator = new DailyReportGenerator();
                var dailyReport = generator.Generate(employee, dayEvents, day);

                report.DailyReports.Add(dailyReport);
                // Working, other and total time are summed from each daily report. Days without
                // events add whatever the generator returns for an empty list.
                report.TotalWorkingTime += dailyReport.WorkingTime;
                report.TotalOtherTime += dailyReport.OtherTime;
                report.TotalTime += dailyReport.TotalTime;
            }

            return report;
        }

        /// <summary>
        /// Works like GetMonthlyReport but for every employee at once. Only TotalWorkingTime is
        /// accumulated for each employee.
        /// </summary>
        public List<MonthlySummaryReportDto> GetMonthlySummaryReports(GetMonthlySummaryReportsInput input)
        {
            var year = input.Date.Year;
            var month = input.Date.Month;
            var beginningDate = new DateTime(year, month, 1);
            var endingDate = new DateTime(year, month, 1).AddMonths(1).AddDays(-1);
            var reports = new List<MonthlySummaryReportDto>();

            var employees = _employeeAppService.GetEmployees(new Devices.Dtos.GetEmployeesInput());
            if (employees.Count == 0) return reports;
            var employeeIds = employees.Select(e => e.Id).ToList();

            var inputEmployeeEvents = new GetEmployeeEventsInput
            {
                EmployeeIds = employeeIds,
                BeginningDate = beginningDate,
                EndingDate = endingDate
            };

            // A single event query covers all employees for the whole month. The loop below then
            // splits it by employee and day.
            var events = _eventAppService.GetEmployeeEvents(inputEmployeeEvents);

            foreach (var employee in employees)
            {
                var report = new MonthlySummaryReportDto
                {
                    BeginningDate = beginningDate,
                    EndingDate = endingDate,
                    EmployeeId = employee.Id,
                    EmployeeNameAndSurname = employee.NameAndSurname,
                    DailyReports = new List<DailyReportDto>()
                };

                foreach (DateTime day in beginningDate.EachDay(endingDate))
                {
                    // Filtering by both employee and day is needed here, because the event list
                    // spans many employees and days.
                    var dailyEvents = events.Where(e => e.EmployeeId == employee.Id && e.Date.Date == day.Date).ToList();
                    var generator = new DailyReportGenerator();
                    var dailyReport = generator.Generate(employee, dailyEvents, day);

                    report.DailyReports.Add(dailyReport);
                    report.TotalWorkingTime += dailyReport.WorkingTime;
                }

                reports.Add(report);
            }

            return reports;
        }

        /// <summary>
        /// Returns one working-time row per day of the month containing input.Date, plus company
        /// header data and the sum of all row totals.
        /// </summary>
        public GetWorkingTimeReportsOutput GetWorkingTimeReports(GetWorkingTimeReportsInput input)
        {
            var workingTimeReports = new List<WorkingTimeReportDto>();

            // The company is loaded along with the employee for the header fields. A missing
            // employee throws EntityNotFoundException instead of returning an empty report.
            var employee = _employeeRepository.GetAllIncluding(e => e.Company).FirstOrDefault(e => e.Id == input.EmployeeId)
                ?? throw new EntityNotFoundException(typeof(Employee), input.EmployeeId);

            var monthBeginning = input.Date.SetToMonthBeginning();
            var monthEnding = input.Date.SetToMonthEnding();

            var shiftCalculationsInput = new GetShiftCalculationsInput
            {
                BeginningDate = monthBeginning,
                EndingDate = monthEnding,
                EmployeeIds = new List<int>() { employee.Id }
            };

            var shiftCalculations = _shiftAppService.GetShiftCalculations(shiftCalculationsInput);
            var holidays = _holidayRepository.GetAllList(h => h.Date.Date >= monthBeginning.Date && h.Date.Date <= monthEnding.Date);
            // Stored working-time rows, such as those written by AutoFillWorkingTime, are fetched
            // for the same employee and month.
            var manuallyGeneratedWorkingTimeReports = _workingTimeReportRepository.GetAllList(w => w.EmployeeId == input.EmployeeId && w.Date >= monthBeginning.Date && w.Date <= monthEnding.Date);

            foreach (DateTime date in monthBeginning.EachDay(monthEnding))
            {
                var holiday = holidays.FirstOrDefault(h => h.Date.Date == date.Date);
                var shiftCalculation = shiftCalculations.FirstOrDefault(s => s.Date == date.Date);
                // Each lookup takes the first match for the day. If a day has several holidays or
                // stored rows, only the first one is used.
                var manuallyGeneratedWorkingTimeReport = manuallyGeneratedWorkingTimeReports.FirstOrDefault(w => w.Date == date.Date);

                var generator = new WorkingTimeReportGenerator();
                WorkingTimeReportDto report;

                // A stored row for the day takes precedence over a row generated from the shift
                // calculation and holiday. In that case the calculation is ignored for that day.
                if (manuallyGeneratedWorkingTimeReport == null)
                {
                    report = generator.Generate(shiftCalculation, employee, holiday, date);
                }
                else
                {
                    report = ObjectMapper.Map<WorkingTimeReportDto>(manuallyGeneratedWorkingTimeReport);
                    report.IsManual = true;
                    // A mapped stored row gets its Total from SetTotal, because the mapping alone
                    // is not relied on to provide it.
                    generator.SetTotal(report);
                }

                workingTimeReports.Add(report);
            }

            return new GetWorkingTimeReportsOutput
            {
                Date = input.Date,
                CompanyName = employee.Company?.Name,
                CompanyHeadquarter = employee.Company == null ? "" : $"{employee.Company.Address}, {employee.Company.PostalNumber} {employee.Company.City}",
                EmployeeNameAndSurname = employee.NameAndSurname,
                WorkingTimeReports = workingTimeReports,
                TotalWorkingReportTimes = workingTimeReports.Sum(w => w.Total)
            };
        }

        /// <summary>
        /// Builds the month's working-time rows through GetWorkingTimeReports and turns them into a
        /// file stream in the requested format.
        /// </summary>
        public GetWorkingTimeReportFileOutput GetWorkingTimeReportFile(GetWorkingTimeReportFileInput input)
        {
            // The employee is loaded here a second time, because file generation and the file name
            // both need the entity with its company.
            Employee employee = _employeeRepository.GetAllIncluding(e => e.Company).FirstOrDefault(e => e.Id == input.EmployeeId);

            var getWorkingTimeReportInput = new GetWorkingTimeReportsInput
            {
                Date = input.Date,
                EmployeeId = input.EmployeeId
            };

            var reports = GetWorkingTimeReports(getWorkingTimeReportInput);

            var generator = new WorkingTimeReportGenerator();
            var stream = generator.GenerateFile(input.FileType, reports.WorkingTimeReports, employee);
            // The file name is year, month and the employee's name, with each space replaced by an
            // underscore. For month 3 and a two-word name, this gives "<year>_3_First_Last.xlsx".
            var fileName = $"{input.Date.Year}_{input.Date.Month}_{employee.NameAndSurname.Replace(" ", "_")}.xlsx";

            return new GetWorkingTimeReportFileOutput
            {
                FileName = fileName,
                Stream = stream
            };
        }

        /// <summary>
        /// Writes a working-time row with the given start and end of work for each selected
        /// employee on each weekday in the range that is not a holiday. Existing rows for those
        /// days are overwritten.
        /// </summary>
        public void AutoFillWorkingTime(AutoFillWorkingTimeInput input)
        {
            // Explicit ids go into a set, so an employee also reached through a department is not
            // processed twice. If no ids and no departments are given, the set stays empty and
            // nothing is written.
            var employeeIds = input.EmployeeIds?.Count > 0 ? new HashSet<int>(input.EmployeeIds) : new HashSet<int>();

            var holidays = _holidayRepository.GetAllList(h => h.Date >= input.BeginnningDate.Date && h.Date <= input.EndingDate.Date);

            if (input.DepartmentIds?.Count > 0)
            {
                // Every employee in any of the listed departments is added to the set of explicit
                // ids.
                var employees = _employeeRepository.GetAllList(e => input.DepartmentIds.Any(d => d == e.DepartmentId));

                foreach (var employee in employees)
                {
                    employeeIds.Add(employee.Id);
                }
            }

            // Rows for all selected employees in the range are fetched once. The loops below then
            // look them up in memory.
            var workingTimeReports = _workingTimeReportRepository.GetAllList(w => employeeIds.Any(e => e == w.EmployeeId) &&
                w.Date >= input.BeginnningDate.Date &&
                w.Date <= input.EndingDate.Date);

            foreach (var employeeId in employeeIds)
            {
                foreach (DateTime date in input.BeginnningDate.EachDay(input.EndingDate))
                {
                    var holiday = holidays.Any(h => h.Date == date.Date);

                    // Weekends and holidays are skipped. For a Monday-to-Sunday range with a
                    // Wednesday holiday, four days are written for each employee.
                    if (!holiday && date.DayOfWeek != DayOfWeek.Saturday && date.DayOfWeek != DayOfWeek.Sunday)
                    {
                        var workingTimeReport = workingTimeReports.FirstOrDefault(r => r.EmployeeId == employeeId && r.Date.Date == date.Date);

                        WorkingTimeReport report;

                        // An existing row for the employee and day is reused, so repeated runs do
                        // not create duplicates.
                        if (workingTimeReport != null)
                        {
                            report = workingTimeReport;
                            _workingTimeReportRepository.Update(report);
                        }
                        else
                        {
                            report = new WorkingTimeReport();
                            _workingTimeReportRepository.Insert(report);
                        }

                        report.EmployeeId = employeeId;
                        report.Date = date;
                        report.StartOfWork = input.StartOfWork;
                        report.EndOfWork = input.EndOfWork;
                        // Day and night work are split by ShiftTime from the time-of-day parts
                        // only, and stored as tick counts.
                        report.DailyWork = ShiftTime.CalculateDayShiftTime(input.StartOfWork.TimeOfDay, input.EndOfWork.TimeOfDay).Ticks;
                        report.NightWork = ShiftTime.CalculateNightShiftTime(input.StartOfWork.TimeOfDay, input.EndOfWork.TimeOfDay).Ticks;
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every stored working-time row in the date range for the selected employees,
        /// whether it was auto-filled or not.
        /// </summary>
        public void UndoAutoFilledWorkingTime(UndoAutoFilledWorkingTimeInput input)
        {
            // Employee selection matches AutoFillWorkingTime: explicit ids plus members of the
            // listed departments. An empty selection matches no rows, so nothing is deleted.
            var employeeIds = input.EmployeeIds?.Count > 0 ? new HashSet<int>(input.EmployeeIds) : new HashSet<int>();

            if (input.DepartmentIds?.Count > 0)
            {
                var employees = _employeeRepository.GetAllList(e => input.DepartmentIds.Any(d => d == e.DepartmentId));

                foreach (var employee in employees)
                {
                    employeeIds.Add(employee.Id);
                }
            }

            var workingTimeReports = _workingTimeReportRepository.GetAllList(w => employeeIds.Any(e => e == w.EmployeeId) &&
                w.Date >= input.BeginnningDate.Date &&
                w.Date <= input.EndingDate.Date);

            // Rows are deleted one at a time through the repository.
            foreach (var workingTimeReport in workingTimeReports)
            {
                _workingTimeReportRepository.Delete(workingTimeReport);
            }
        }
    }
}
