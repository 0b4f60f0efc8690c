namespace IXDELOR.ERV.Shifts.Dtos
{
    /// <summary>
    /// This class has no properties, but is needed for sorting shift group list function, which uses ERVAppServiceBase.
    /// </summary>
    public class GetShiftGroupListInput
    {
        /// <summary>
        /// Kept with no properties so the list function has an input type.
        /// </summary>
        public GetShiftGroupListInput()
        {
        }
    }
}
