/*
 * Carries the title shown in a modal dialog's header.
 */
namespace IXDELOR.ERV.Web.Models.Common.Modals
{
    public class ModalHeaderViewModel
    {
        public string Title { get; set; }

        public ModalHeaderViewModel(string title)
        {
            Title = title;
        }
    }
}
