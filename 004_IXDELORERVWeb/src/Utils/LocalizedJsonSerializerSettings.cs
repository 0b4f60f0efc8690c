using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace IXDELOR.ERV.Web.Utils
{
    /// <summary>
    /// camelCase names, with dates written in the current culture's short date and long time.
    /// </summary>
    public class LocalizedJsonSerializerSettings : JsonSerializerSettings
    {
        public LocalizedJsonSerializerSettings()
        {
            var format = CultureInfo.CurrentCulture.DateTimeFormat;

            ContractResolver = new CamelCasePropertyNamesContractResolver();
            Culture = CultureInfo.CurrentCulture;
            DateFormatString = format.ShortDatePattern + " " + format.LongTimePattern;
        }
    }
}
