/*
 * Lets a controller queue one alert for the next rendered page. Each public method wraps the text
 * and a severity in a Message, serializes it to JSON and stores that string in TempData under
 * Message.TempDataName.
 */
using IXDELOR.ERV.Web.Models.Common;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;

namespace IXDELOR.ERV.Web.Extensions
{
    public static class ControllerExtensions
    {
        ///<summary>Set a Success message in user's screen.</summary>
        public static void SetSuccessMessage(this Controller controller, string messageContent)
        {
            AddMessage(controller, messageContent, MessageType.Success);
        }

        ///<summary>Set a Warning message in user's screen.</summary>
        public static void SetWarningMessage(this Controller controller, string messageContent)
        {
            AddMessage(controller, messageContent, MessageType.Warning);
        }

        ///<summary>Set a Danger message in user's screen.</summary>
        public static void SetDangerMessage(this Controller controller, string messageContent)
        {
            AddMessage(controller, messageContent, MessageType.Danger);
        }

        private static void AddMessage(Controller controller, string messageContent, MessageType messageType)
        {
            var message = new Message
            {
                Content = messageContent,
                Type = messageType
            };

            string serializedMessage = JsonConvert.SerializeObject(message);
            // Every call writes the same key, so a later call in the same request replaces an
            // earlier message rather than adding to it. Only Content is set, so Contents stays
            // null.
            controller.TempData[Message.TempDataName] = serializedMessage;
        }
    }
}
