/*
 * Picks the calculator for a shift type. Defined and Sliding each get their own, any other value
 * falls through to UndefinedShiftCalculator, and each call returns a new instance.
 */
using IXDELOR.ERV.Shifts.Dtos;

namespace IXDELOR.ERV.Shifts.ShiftCalculations
{
    public class ShiftCalculatorFactory
    {
        public static ShiftCalculatorBase Create(ShiftType shiftType)
        {
            if (shiftType == ShiftType.Defined)
            {
                return new DefinedShiftCalculator();
            }

            if (shiftType == ShiftType.Sliding)
            {
                return new SlidingShiftCalculator();
            }

            return new UndefinedShiftCalculator();
        }
    }
}
