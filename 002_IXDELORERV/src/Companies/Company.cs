using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.Companies
{
    /// <summary>
    /// Employer shown in the working-time report header as "Name" and "Address, PostalNumber City".
    /// </summary>
    [Table("AppCompanies")]
    public class Company : Entity
    {
        public const int MaxNameLength = 100;

        public string Name { get; set; }

        public string Address { get; set; }

        public string PostalNumber { get; set; }

        public string City { get; set; }
    }
}
