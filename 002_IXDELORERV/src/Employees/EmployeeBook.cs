/*
 * A database entity holding one employee's register-of-workers record: identity, address,
 * schooling, contract, service, protection and termination details. Nearly every field is a string
 * or a nullable value, so a record can be saved while only partly filled. The one-to-one link to
 * Employee is set up in ERVDbContext, which makes EmployeeId the foreign key.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Abp.Domain.Entities;
using IXDELOR.ERV.Enums;

namespace IXDELOR.ERV.Employees
{
    /// <summary>
    /// The employee's entry in the register of workers; one per employee.
    /// </summary>
    [Table("AppEmployeeBooks")]
    public class EmployeeBook : Entity
    {
        /// <summary>
        /// This is the foreign key of the one-to-one mapping, and EF Core gives such a key a unique
        /// index by default, so a second book for the same employee is refused.
        /// </summary>
        public int EmployeeId { get; set; }

        public string Oib { get; set; }
        /// <summary>
        /// Nullable so an unknown sex stays empty; Sex starts at 1, so the default 0 is not one of
        /// its members.
        /// </summary>
        public Sex? Sex { get; set; }
        public DateTime? BirthDate { get; set; }
        public string BirthCityMunicipality { get; set; }
        public string Nationality { get; set; }
        /// <summary>
        /// Durations such as work permit, probation, internship and work abroad are free text
        /// rather than dates or TimeSpan, so their format is not enforced.
        /// </summary>
        public string WorkPermitDuration { get; set; }
        public string StreetAddress { get; set; }
        public string CityMunicipalityAddress { get; set; }
        public string CountryAddress { get; set; }
        public string Profession { get; set; }
        public string SchoolEducation { get; set; }
        public string OtherFormsOfTraining { get; set; }
        public DateTime? ConclusionOfEmploymentContractDate { get; set; }
        public DateTime? StartOfWorkDate { get; set; }
        public string EmployeeJobName { get; set; }
        /// <summary>
        /// Yes/no answers use bool? throughout, so null ("not stated") stays distinct from false.
        /// </summary>
        public bool? IsContractForIndefinitePeriod { get; set; }
        public DateTime? SpecifiedContractEndDate { get; set; }
        public string ProbationTime { get; set; }
        public string CheckResult { get; set; }
        public string DurationOfInternship { get; set; }
        public string TimeAndResultOfExams { get; set; }
        public string DurationOfWorkAbroad { get; set; }
        public string CountryAndPlaceOfWorkAbroad { get; set; }
        public bool? IsJobsWithIncreasedDurationOfService { get; set; }
        public bool? IsAccountingLengthOfService { get; set; }
        public bool? IsJobsWithWorkAbilityDetermination { get; set; }
        public bool? IsRegularDeterminationOfWorkAbility { get; set; }
        public string MainPlaceOfWork { get; set; }
        public bool? IsPerformingWorkInDifferentPlaces { get; set; }
        public string WeeklyWorkingTime { get; set; }
        public string PrescripedShortenedWorkingHours { get; set; }
        public string LengthOfServiceToBeginningOfWork { get; set; }
        public string RestingTimeOfWorkingRelationshipFromTo { get; set; }
        public DateTime? EmploymentTerminationDate { get; set; }
        public string EmploymentTerminationReason { get; set; }
        public bool? IsContractedBanOfCompetition { get; set; }
        public string ContractedBanOfCompetitionLength { get; set; }
        public string PayingConditionsForExtendedRetirement { get; set; }
        public string ContributionPaymentTime { get; set; }
        public bool? IsPregnancy { get; set; }
        public bool? IsMotherhoodOrFatherhood { get; set; }
        public bool? IsSingleParent { get; set; }
        public bool? IsAdoptiveParent { get; set; }
        public string ProfessionalIllnes { get; set; }
        public string InjuryAtWork { get; set; }
        public string ProfessionalIncapacityToWork { get; set; }
        public string ImmediateDangerOfDisability { get; set; }
        public bool? IsDisability { get; set; }
        public string MaintenanceObligations { get; set; }
        public string InformationAboutAnotherEmployer { get; set; }

        /// <summary>
        /// Navigation back to the owning employee, filled through the one-to-one relation
        /// configured in ERVDbContext.
        /// </summary>
        public Employee Employee { get; set; }
    }
}
