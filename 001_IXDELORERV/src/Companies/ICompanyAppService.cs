/*
 * Declares the company service: list with input, read by id, create, update and delete by id.
 */
using System.Collections.Generic;
using Abp.Application.Services;
using IXDELOR.ERV.Companies.Dtos;

namespace IXDELOR.ERV.Companies
{
    public interface ICompanyAppService : IApplicationService
    {
        List<CompanyDto> GetCompanies(GetCompaniesInput input);

        CompanyDto GetCompany(int id);

        void Create(CreateUpdateCompanyInput input);

        void Update(CreateUpdateCompanyInput input);

        void Delete(int id);
    }
}
