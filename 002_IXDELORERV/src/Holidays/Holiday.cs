/*
 * Maps a named holiday and its date to the AppHolidays table.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System;
using Abp.Domain.Entities;

namespace IXDELOR.ERV.Holidays
{
    [Table("AppHolidays")]
    public class Holiday : Entity
    {
        public const int MaxNameLength = 30;

        public string Name { get; set; }

        public DateTime Date { get; set; }
    }
}
