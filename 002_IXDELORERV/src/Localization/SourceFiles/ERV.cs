// Strongly typed accessor for ERV.resx (embedded as IXDELOR.ERV.Localization.SourceFiles.ERV.resources).
// Written by hand: no designer generator runs. It carries the ResourceManager that the ERV
// localization source reads, and one property per key that code reads as a property, either by
// ErrorMessageResourceName in DataAnnotations or directly (ERV.Key) in custom validation.
using System.Globalization;
using System.Resources;

namespace IXDELOR.ERV.Localization.SourceFiles
{
    public class ERV
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                {
                    _resourceManager = new ResourceManager("IXDELOR.ERV.Localization.SourceFiles.ERV", typeof(ERV).Assembly);
                }

                return _resourceManager;
            }
        }

        /// <summary>
        /// Culture for the lookups below; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        private static string Get(string name)
        {
            return ResourceManager.GetString(name, Culture);
        }

        // Keys named by ErrorMessageResourceName.

        public static string PasswordIsRequired => Get(nameof(PasswordIsRequired));

        public static string UsernameIsRequired => Get(nameof(UsernameIsRequired));

        public static string Validation_EmailAddress => Get(nameof(Validation_EmailAddress));

        public static string Validation_IPAddress => Get(nameof(Validation_IPAddress));

        public static string Validation_MaxString => Get(nameof(Validation_MaxString));

        public static string Validation_MinMaxNumber => Get(nameof(Validation_MinMaxNumber));

        public static string Validation_RequiredField => Get(nameof(Validation_RequiredField));

        public static string Validation_WrongDateFormat => Get(nameof(Validation_WrongDateFormat));

        // Keys read as ERV.Key by MVC's model-binding messages (Startup).

        public static string Validation_InvalidValue => Get(nameof(Validation_InvalidValue));

        // Keys read directly as ERV.Key in AddValidationErrors.

        public static string ShiftGroup_Validation_ShiftsRequired => Get(nameof(ShiftGroup_Validation_ShiftsRequired));

        public static string WorkingTimeReport_Validation_RequiredEmployeeOrDepartment => Get(nameof(WorkingTimeReport_Validation_RequiredEmployeeOrDepartment));
    }
}
