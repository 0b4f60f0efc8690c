/*
 * Holds a list of event DTOs, with no logic of its own.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Events.Dtos;

namespace IXDELOR.ERV.Web.Models.Events
{
    public class IndexViewModel
    {
        public List<EventDto> Events { get; set; }
    }
}
