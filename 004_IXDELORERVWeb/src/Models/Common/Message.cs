/*
 * Describes one user alert: a severity, either a single text or a list of texts, and the TempData
 * key under which alerts are stored.
 */
using System;
using System.Collections.Generic;

namespace IXDELOR.ERV.Web.Models.Common
{
    [Serializable]
    public class Message
    {
        public static readonly string TempDataName = "UserMessage";

        public MessageType Type { get; set; }

        public string Content { get; set; }

        public List<string> Contents { get; set; }

        /// <summary>
        /// Maps the severity to an alert CSS class; any Type value without a case below yields an
        /// empty string.
        /// </summary>
        public string CssClass
        {
            get
            {
                string cssClass = string.Empty;

                switch (Type)
                {
                    case MessageType.Info:
                        cssClass = "alert-info";
                        break;

                    case MessageType.Warning:
                        cssClass = "alert-warning";
                        break;

                    case MessageType.Success:
                        cssClass = "alert-success";
                        break;

                    case MessageType.Danger:
                        cssClass = "alert-danger";
                        break;
                }

                return cssClass;
            }
        }
    }
}
