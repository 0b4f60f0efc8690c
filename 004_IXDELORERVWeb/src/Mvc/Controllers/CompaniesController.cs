/*
 * Lists, creates, edits and deletes companies for signed-in users by calling ICompanyAppService.
 * The GET form actions build a NewEditViewModel whose IsUpdate flag marks create versus edit. Each
 * POST action calls the service, queues a success message in TempData and redirects to Index, so
 * the message survives the redirect. A service exception skips both the message and the redirect.
 */
using Abp.AspNetCore.Mvc.Authorization;
using IXDELOR.ERV.Companies;
using IXDELOR.ERV.Companies.Dtos;
using IXDELOR.ERV.Controllers;
using IXDELOR.ERV.Web.Extensions;
using IXDELOR.ERV.Web.Models.Companies;
using Microsoft.AspNetCore.Mvc;

namespace IXDELOR.ERV.Web.Mvc.Controllers
{
    [AbpMvcAuthorize]
    public class CompaniesController : ERVControllerBase
    {
        private readonly ICompanyAppService _companyAppService;

        public CompaniesController(ICompanyAppService companyAppService)
        {
            _companyAppService = companyAppService;
        }

        // GET: Companies
        public IActionResult Index()
        {
            var model = new IndexViewModel
            {
                Companies = _companyAppService.GetCompanies(new GetCompaniesInput())
            };

            return View(model);
        }

        // Get: New
        public IActionResult New()
        {
            var viewModel = new NewEditViewModel
            {
                IsUpdate = false,
                Company = new CreateUpdateCompanyInput()
            };

            return View(viewModel);
        }

        // POST: New
        [HttpPost]
        public IActionResult New(NewEditViewModel model)
        {
            // The parameter's type name contains "viewmodel", so ActionHandlingFilter, where
            // applied, records this model for re-display if Create throws.
            _companyAppService.Create(model.Company);

            this.SetSuccessMessage(L("Message_CompanyCreateSucces"));

            return RedirectToAction("Index");
        }

        // GET: Edit
        public IActionResult Edit(int id)
        {
            var company = _companyAppService.GetCompany(id);

            var viewModel = new NewEditViewModel
            {
                IsUpdate = true,
                Company = ObjectMapper.Map<CreateUpdateCompanyInput>(company)
            };

            return View(viewModel);
        }

        // POST: Edit
        [HttpPost]
        public IActionResult Edit(int id, NewEditViewModel model)
        {
            // The route id overwrites any posted Id, so the record updated is the one in the URL.
            model.Company.Id = id;
            _companyAppService.Update(model.Company);

            this.SetSuccessMessage(L("Message_DataUpdateSuccess"));

            return RedirectToAction("Index");
        }

        // POST: Delete
        [HttpPost]
        public IActionResult Delete(int id)
        {
            _companyAppService.Delete(id);

            this.SetSuccessMessage(L("Message_CompanyDeleteSuccess"));

            return RedirectToAction("Index");
        }
    }
}
