/*
 * Four message severity levels, marked serializable.
 */
using System;

namespace IXDELOR.ERV.Web.Models.Common
{
    [Serializable]
    public enum MessageType
    {
        Info,
        Warning,
        Success,
        Danger
    }
}
