/*
 * Carries the company list shown on the companies index page.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Companies.Dtos;

namespace IXDELOR.ERV.Web.Models.Companies
{
    public class IndexViewModel
    {
        public List<CompanyDto> Companies { get; set; }
    }
}
