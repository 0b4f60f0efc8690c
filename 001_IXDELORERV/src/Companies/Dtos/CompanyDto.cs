/*
 * Read model of a company: its id from EntityDto plus its name, address, postal number and city,
 * mapped from Company.
 */
using Abp.Application.Services.Dto;
using Abp.AutoMapper;

namespace IXDELOR.ERV.Companies.Dtos
{
    [AutoMapFrom(typeof(Company))]
    public class CompanyDto : EntityDto
    {
        public string Name { get; set; }

        public string Address { get; set; }

        public string PostalNumber { get; set; }

        public string City { get; set; }
    }
}
