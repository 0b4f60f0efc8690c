/*
 * Offers create, read, update and delete for companies over one repository, with the ABP object
 * mapper turning entities into CompanyDto and inputs into Company. The listing ignores its input
 * and returns every company in repository order.
 */
using System.Collections.Generic;
using Abp.Domain.Repositories;
using IXDELOR.ERV.Companies.Dtos;

namespace IXDELOR.ERV.Companies
{
    public class CompanyAppService : ERVAppServiceBase, ICompanyAppService
    {
        private readonly IRepository<Company> _companyRepository;

        public CompanyAppService(IRepository<Company> companyRepository)
        {
            _companyRepository = companyRepository;
        }

        public List<CompanyDto> GetCompanies(GetCompaniesInput input)
        {
            return ObjectMapper.Map<List<CompanyDto>>(_companyRepository.GetAllList());
        }

        public CompanyDto GetCompany(int id)
        {
            return ObjectMapper.Map<CompanyDto>(_companyRepository.Get(id));
        }

        public void Create(CreateUpdateCompanyInput input)
        {
            _companyRepository.Insert(ObjectMapper.Map<Company>(input));
        }

        public void Update(CreateUpdateCompanyInput input)
        {
            // Get throws when the id has no row. Otherwise the input is mapped onto the tracked
            // entity, and the unit of work saves it with no explicit update call.
            var company = _companyRepository.Get(input.Id);
            ObjectMapper.Map(input, company);
        }

        public void Delete(int id)
        {
            _companyRepository.Delete(id);
        }
    }
}
