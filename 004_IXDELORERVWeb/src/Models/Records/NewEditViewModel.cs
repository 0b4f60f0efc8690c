/*
 * Carries a record input plus a separate required time field, and moves time between the two.
 * SetRecordTime copies the record's whole timestamp into the field. SetCreationTime merges the
 * field's clock time back onto the record's own date.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXDELOR.ERV.Localization.SourceFiles;
using IXDELOR.ERV.Records.Dtos;

namespace IXDELOR.ERV.Web.Models.Records
{
    public class NewEditViewModel
    {
        public bool IsUpdate { get; set; }

        public CreateUpdateRecordInput Record { get; set; }

        /// <summary>
        /// The validation message comes from the ERV resource class under the
        /// Validation_RequiredField key.
        /// </summary>
        [Required(ErrorMessageResourceType = typeof(Localization.SourceFiles.ERV),
            ErrorMessageResourceName = "Validation_RequiredField")]
        public DateTime? RecordTime { get; set; }

        public bool IsCalledFromDayDetails { get; set; }

        /// <summary>
        /// Keeps the year, month and day of CreationTime and takes the hour, minute and second from
        /// RecordTime. For example, a record dated on some day, with 14:30:15 entered, becomes that
        /// day at 14:30:15. Milliseconds are dropped. Nothing changes when Record, its CreationTime
        /// or RecordTime is null.
        /// </summary>
        public void SetCreationTime()
        {
            if (Record?.CreationTime != null)
            {
                if (RecordTime != null)
                {
                    var newTime = new DateTime(Record.CreationTime.Value.Year,
                        Record.CreationTime.Value.Month,
                        Record.CreationTime.Value.Day,
                        RecordTime.Value.Hour,
                        RecordTime.Value.Minute,
                        RecordTime.Value.Second);
                    Record.CreationTime = newTime;
                }
            }
        }

        /// <summary>
        /// Copies the full timestamp, date included. Throws if Record is null.
        /// </summary>
        public void SetRecordTime()
        {
            RecordTime = Record.CreationTime;
        }
    }
}
