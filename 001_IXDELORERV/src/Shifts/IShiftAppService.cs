/*
 * Declares the synchronous shift service contract for shifts with their days, shift calculations
 * and shift groups.
 */
using Abp.Application.Services;
using Abp.Application.Services.Dto;
using IXDELOR.ERV.Shifts.Dtos;
using IXDELOR.ERV.Shifts.ShiftCalculations;
using System.Collections.Generic;

namespace IXDELOR.ERV.Shifts
{
    public interface IShiftAppService: IApplicationService
    {
        List<ShiftDto> GetShifts(GetShiftsInput input);

        ShiftDto GetShift(int id);

        List<ShiftDayDto> GetShiftDays(int shiftId);

        /// <summary>
        /// Create and update share CreateUpdateShiftWithDaysInput, so one call carries both a shift
        /// and its days.
        /// </summary>
        void CreateShiftWithDays(CreateUpdateShiftWithDaysInput input);

        void UpdateShiftWithDays(CreateUpdateShiftWithDaysInput input);

        void Delete(int id);

        List<ShiftCalculation> GetShiftCalculations(GetShiftCalculationsInput input);

        List<ShiftGroupListDto> GetShiftGroupList(GetShiftGroupListInput input);

        /// <summary>
        /// The shift-group members take an EntityDto for the id, while the shift members take a
        /// bare int.
        /// </summary>
        ShiftGroupDto GetShiftGroup(EntityDto input);

        void CreateShiftGroup(CreateUpdateShiftGroupInput input);

        void UpdateShiftGroup(CreateUpdateShiftGroupInput input);

        void DeleteShiftGroup(EntityDto input);

    }
}
