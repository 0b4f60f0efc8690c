using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Records;
using IXDELOR.ERV.Records.Dtos;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Records;
using IXDELOR.ERV.Web.Utils;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using IXDELOR.ERV.Common.Extensions;

namespace IXDELOR.ERV.Web.Controllers
{
    [AbpMvcAuthorize]
    public class RecordsController : ERVControllerBase
    {
        private readonly IRecordAppService _recordAppService;

        public RecordsController(IRecordAppService recordAppService)
        {
            _recordAppService = recordAppService;
        }

        public IActionResult Index()
        {
            var model = new IndexViewModel();
            
            return View(model);
        }

        /// <summary>
        /// Serves the DataTables grid; query string filters and paging come in, and the JSON result
        /// carries the page plus filtered and total counts.
        /// </summary>
        public IActionResult Search()
        {
            var datatables = new DataTablesHelper(Request.Query);
            var filters = (IDictionary<string, object>)datatables.Model;
            
            // Filter keys are read with the indexer, so a request without the custom_employee,
            // custom_beginningDate or custom_endingDate keys can throw instead of being treated as
            // no filter.
            var input = new SearchRecordsInput
            {
                EmployeeNameAndSurname = filters["custom_employee"] as string,
                BeginningDate = DateTime.TryParse(filters["custom_beginningDate"].ToString(), out var beginningDate) ? beginningDate : (DateTime?)null,
                EndingDate = DateTime.TryParse(filters["custom_endingDate"].ToString(), out var endingDate) ? endingDate : (DateTime?)null,
                OrderField = datatables.OrderField.ToUpperFirst(),
                OrderByDescending = datatables.OrderByDescending,
                PageNumber = datatables.Start,
                PageLength = datatables.Length
            };

            var records = _recordAppService.SearchRecords(input);

            datatables.InitializeResult(records.Records, records.FilteredRecordsCount, records.AllRecordsCount);
            
            // Localized settings make dates and numbers in the JSON follow the current culture;
            // they are Newtonsoft settings, which JsonResult (System.Text.Json) does not take, so
            // the reply is serialized here.
            return Content(JsonConvert.SerializeObject(datatables, new LocalizedJsonSerializerSettings()), "application/json");
        }

        public IActionResult New(int? employeeId, string date)
        {
            var model = new NewEditViewModel
            {
                IsUpdate = false,
                Record = new CreateUpdateRecordInput
                {
                }
            };

            // Both a valid employee id and a parsable date are needed; with either missing the
            // form opens as a plain new record and saving returns to the record list.
            if (employeeId.HasValue && DateTime.TryParse(date, out var dateTime))
            {
                model.IsCalledFromDayDetails = true;
                model.Record.EmployeeId = employeeId.Value;
                model.Record.CreationTime = dateTime;
            }

            return View(model);
        }

        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // Must run before Create so the record carries the time chosen on the form.
            model.SetCreationTime();
            _recordAppService.Create(model.Record);

            this.SetSuccessMessage(L("Message_RecordCreateSuccess"));
            if (model.IsCalledFromDayDetails)
            {
                // The short date string is parsed again by DayDetails, so both sides rely on the
                // same current culture format.
                return RedirectToAction(nameof(ReportsController.DayDetails), "Reports",
                    new {date = model.Record.CreationTime?.ToShortDateString(), employeeId = model.Record.EmployeeId});
            }
            return RedirectToAction(nameof(Index));
        }

        public IActionResult Edit(int id, bool? redirect)
        {
            var recordDto = _recordAppService.GetRecord(id);
            var model = new NewEditViewModel
            {
                IsCalledFromDayDetails = redirect.HasValue && redirect.Value,
                IsUpdate = true,
                Record = ObjectMapper.Map<CreateUpdateRecordInput>(recordDto)
            };
            // Splits the stored creation time into the fields the edit form shows; the POST merges
            // them back with SetCreationTime.
            model.SetRecordTime();
            
            return View(model);
        }

        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id wins over any posted id.
            model.Record.Id = id;
            model.SetCreationTime();
            
            _recordAppService.Update(model.Record);
            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            if (model.IsCalledFromDayDetails)
            {
                return RedirectToAction(nameof(ReportsController.DayDetails), "Reports", new { date = model.Record.CreationTime?.ToShortDateString(), employeeId = model.Record.EmployeeId });
            }
            return RedirectToAction(nameof(Index));
        }

        [HttpPost]
        public JsonResult Download([FromBody] int id)
        {
            var input = new DownloadRecordsInput
            {
                DeviceId = id
            };
            
            _recordAppService.DownloadRecords(input);
            // An empty JSON result only signals completion; errors come back as exceptions from
            // the service.
            return new JsonResult("");
        }
    }
}
