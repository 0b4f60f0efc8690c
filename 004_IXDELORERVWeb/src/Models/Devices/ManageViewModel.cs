/*
 * Holds the device commands to show and maps each command to presentation strings: a button CSS
 * class, an icon CSS class and the enum member name. Each mapper depends only on the command
 * value, so they can be called in any order and any number of times.
 */
using System.Collections.Generic;
using IXDELOR.ERV.Devices;

namespace IXDELOR.ERV.Web.Models.Devices
{
    public class ManageViewModel
    {
        public List<DeviceModelCommand> DeviceModelCommands { get; set; }

        public ManageViewModel(List<DeviceModelCommand> deviceModelCommands)
        {
            DeviceModelCommands = deviceModelCommands;
        }

        /// <summary>
        /// Only ClearAllData and Shutdown get the danger style; every other command value gets the
        /// primary style.
        /// </summary>
        public string ResolveCommandButtonColor(DeviceModelCommand deviceModelCommand)
        {
            string cssClass;

            if (deviceModelCommand == DeviceModelCommand.ClearAllData ||
                deviceModelCommand == DeviceModelCommand.Shutdown)
            {
                cssClass = "btn btn-danger";
            }
            else
            {
                cssClass = "btn btn-primary";
            }

            return cssClass;
        }

        public string ResolveCommandIconClass(DeviceModelCommand deviceModelCommand)
        {
            string cssClass = string.Empty;

            // A command with no case here keeps the empty string, so it returns no icon class at
            // all.
            switch (deviceModelCommand)
            {
                case DeviceModelCommand.ClearAllData:
                    cssClass = "fa fa-times-circle";
                    break;
                case DeviceModelCommand.ClearLogData:
                    cssClass = "fa fa-check-circle";
                    break;
                case DeviceModelCommand.DisableDevice:
                    cssClass = "fa fa-unlock";
                    break;
                case DeviceModelCommand.Shutdown:
                    cssClass = "fa fa-power-off";
                    break;
                case DeviceModelCommand.Restart:
                    cssClass = "fa fa-refresh";
                    break;
                case DeviceModelCommand.SetTime:
                    cssClass = "fa fa-clock-o";
                    break;
            }

            return cssClass;
        }

        /// <summary>
        /// Returns the raw enum member name, which is not localized. A value with no defined member
        /// gives null.
        /// </summary>
        public string GetCommandName(DeviceModelCommand deviceModelCommand)
        {
            string englishName = System.Enum.GetName(typeof(DeviceModelCommand), (int) deviceModelCommand);

            return englishName;
        }
    }
}
