/*
 * A department with only a name, stored in AppDepartments, with a 50-character name-length
 * constant.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.Departments
{
    [Table("AppDepartments")]
    public class Department : Entity
    {
        public const int MaxNameLength = 50;

        public string Name { get; set; }
    }
}
