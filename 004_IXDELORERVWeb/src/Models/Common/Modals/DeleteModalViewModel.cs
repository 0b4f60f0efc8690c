/*
 * Carries the text and the action target for a delete confirmation dialog, both supplied through
 * the constructor.
 */
namespace IXDELOR.ERV.Web.Models.Common.Modals
{
    public class DeleteModalViewModel
    {
        public string DeleteText { get; set; }
        public string DeleteAction { get; set; }

        public DeleteModalViewModel(string deleteText, string deleteAction)
        {
            DeleteText = deleteText;
            DeleteAction = deleteAction;
        }
    }
}
