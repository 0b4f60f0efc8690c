using System.Collections.Generic;
using System.Linq;
using Abp.Domain.Entities;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities.Auditing;

namespace IXDELOR.ERV.Shifts
{
    /// <summary>
    /// Stored in AppShifts; ShiftType is persisted through the integer ShiftTypeValue.
    /// </summary>
    [Table("AppShifts")]
    public class Shift:Entity
    {
        public const int MaxNameLength = 30;
        /// <summary>
        /// Name of the shift
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Weekly employee funded working hours.
        /// </summary>
        public int? WeeklyFundHours { get; set; }
        /// <summary>
        /// Always Present,Automatically receive attendant status 
        /// </summary>
        public bool AutomaticAttendanceStatusAssignment { get; set; }

        /// <summary>
        /// Backing column for ShiftType; should hold a value defined in ShiftType, 1 or 2.
        /// </summary>
        public int ShiftTypeValue { get; set; }

        /// <summary>
        /// Not mapped to a column. An unknown ShiftTypeValue reads back as null, and assigning null
        /// throws.
        /// </summary>
        [NotMapped]
        public ShiftType ShiftType
        {
            get => ShiftType.FromValue(ShiftTypeValue);
            set => ShiftTypeValue = value.Value;
        }
        /// <summary>
        /// Days belonging to this shift, linked through ShiftDay.ShiftId.
        /// </summary>
        public List<ShiftDay> ShiftDays { get;  set; }
    }

    /// <summary>
    /// Stored in AppShiftDays and linked to its Shift through ShiftId.
    /// </summary>
    [Table("AppShiftDays")]
    public class ShiftDay : Entity
    {
        public int ShiftId { get; set; }

        public int DayNumber { get; set; }
        /// <summary>
        /// Start time of employee's work.
        /// </summary>
        public System.DateTime? ShiftBeginningTime { get; set; }
        /// <summary>
        /// End time of employee's work.
        /// </summary>
        public System.DateTime? ShiftEndingTime { get; set; }
        /// <summary>
        /// Registration start time. (In profiles that have one more packages.)
        /// </summary>
        public System.DateTime? RegistrationStartTime { get; set; }
        /// <summary>
        /// Registration end time. (In profiles that have one more packages.)
        /// </summary>
        public System.DateTime? RegistrationEndTime { get; set; }
        /// <summary>
        /// How many minutes of delayed leaving from the day's employment start time will not be considered delayed.
        /// </summary>
        public int? LateArrivalMinuteTolerance { get; set; }
        /// <summary>
        /// How many minutes of starting early from the end time that the assigned day's employment will not be considered as
        /// starting early.
        /// </summary>
        public int? EarlyLeaveMinuteTolerance { get; set; }
        /// <summary>
        /// Whether assigned day's overtime logins will be calculated before the employment's start time.
        /// </summary>
        public bool IsOvertimeBeforeShiftBeginningEnabled { get; set; }
        /// <summary>
        /// Determines when the overtime logins of the assigned day will be calculated before the start time of the business.
        /// </summary>
        public System.DateTime? OvertimeBeforeShiftBeginningTime { get; set; }
        /// <summary>
        /// Whether the assigned day overtime logins will be calculated after the end date of the employment, is necessary for the 
        /// calculation.
        /// </summary>
        public bool IsOvertimeAfterShiftEndingEnabled { get; set; }
        /// <summary>
        /// Determine when the overtime logins of the assigned day will be calculated after the end time of the employment.
        /// </summary>
        public System.DateTime? OvertimeAfterShiftEndingTime { get; set; }
        /// <summary>
        /// It is the expected daily working time.
        /// </summary>
        public int? DailyFundHours { get; set; }

        public Shift Shift { get; set; }
    }

    /// <summary>
    /// Setters are private; change the name and members only through SetName and SetShifts.
    /// </summary>
    [Table("AppShiftGroups")]
    public class ShiftGroup : Entity
    {
        public const int MaxNameLength = 30;

        public string Name { get; private set; }

        public ICollection<ShiftGroupShift> ShiftGroupShifts { get; private set; }

        /// <summary>
        /// Parameterless constructor for Entity Framework materialization.
        /// </summary>
        private ShiftGroup()
        {

        }

        public ShiftGroup(string name, IEnumerable<int> shiftIds)
        {
            Name = name;

            SetShifts(shiftIds);
        }

        public void SetName(string name)
        {
            Name = name;
        }

        /// <summary>
        /// Makes the links match shiftIds: drops links whose ShiftId is absent, keeps existing ones
        /// and adds one link per new id. Duplicate ids give a single link; null throws
        /// ArgumentNullException.
        /// </summary>
        public void SetShifts(IEnumerable<int> shiftIds)
        {
            if (shiftIds == null)
            {
                throw new System.ArgumentNullException();
            }          

            if (ShiftGroupShifts != null)
            {
                // Existing links are kept rather than recreated, so their own ids survive.
                ShiftGroupShifts = ShiftGroupShifts.Where(s => shiftIds.Any(si => si == s.ShiftId)).ToList();
            }
            else
            {
                ShiftGroupShifts = new List<ShiftGroupShift>();
            }         

            foreach (var shiftId in shiftIds)
            {
                if (!ShiftGroupShifts.Any(s => s.ShiftId == shiftId))
                {
                    // For an unsaved group Id is still 0; EF Core fills the real ShiftGroupId from
                    // the collection on save.
                    var shiftGroupShift = new ShiftGroupShift(Id, shiftId);

                    ShiftGroupShifts.Add(shiftGroupShift);
                }
            }            
        }        
    }

    /// <summary>
    /// Join row between ShiftGroup and Shift.
    /// </summary>
    [Table("AppShiftGroupShifts")]
    public class ShiftGroupShift : Entity
    {
        public int ShiftGroupId { get; private set; }

        public int ShiftId { get; private set; }

        public ShiftGroup ShiftGroup { get; private set; }

        public Shift Shift { get; private set; }

        /// <summary>
        /// For Entity Framework materialization.
        /// </summary>
        private ShiftGroupShift() { }

        public ShiftGroupShift(int shiftGroupId, int shiftId)
        {
            ShiftGroupId = shiftGroupId;
            ShiftId = shiftId;
        }
    }
}
