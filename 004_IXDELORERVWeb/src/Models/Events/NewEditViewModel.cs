/*
 * Pairs an event create-or-update input with an update flag.
 */
using IXDELOR.ERV.Events.Dtos;

namespace IXDELOR.ERV.Web.Models.Events
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateEventInput Event { get; set; }
    }
}
