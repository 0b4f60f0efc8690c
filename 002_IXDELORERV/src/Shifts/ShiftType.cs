/*
 * A small fixed set of shift types, each with a numeric value, a name and a description key. Shift
 * stores only Value and rebuilds the instance through FromValue.
 */
using System.Collections.Generic;
using System.Linq;

namespace IXDELOR.ERV.Shifts
{
    public class ShiftType
    {
        public int Value { get; private set; }
        public string Name { get; private set; }

        public string Description { get; private set; }

        private ShiftType(int val, string name, string description)
        {
            Value = val;
            Name = name;
            Description = description;
            AllShiftTypes.Add(this);
        }

        public static ShiftType FromValue(int value)
        {
            // Returns null for an unknown value, such as 3.
            return AllShiftTypes.FirstOrDefault(r => r.Value == value);
        }

        /// <summary>
        /// This must be declared before Defined and Sliding, because static initializers run in
        /// text order and each constructor adds itself to this list.
        /// </summary>
        public static List<ShiftType> AllShiftTypes { get; } = new List<ShiftType>();

        public static ShiftType Defined { get; } = new ShiftType(1, nameof(Defined), "ShiftTypeDefinedDescription");

        public static ShiftType Sliding { get; } = new ShiftType(2, nameof(Sliding), "ShiftTypeSlidingDescription"); 
    }
}
