using Abp.AutoMapper;
using IXDELOR.ERV.Enums;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXDELOR.ERV.Employees.Dtos
{
    /// <summary>
    /// Maps both ways: filled from EmployeeBookDto for editing, mapped onto EmployeeBook on save.
    /// Every length limit reports through the same Validation_MaxString resource.
    /// </summary>
    [AutoMapFrom(typeof(EmployeeBookDto))]
    [AutoMapTo(typeof(EmployeeBook))]
    public class CreateUpdateEmployeeBookInput
    {
        /// <summary>
        /// OIB
        /// </summary>
        [MaxLength(11, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string Oib { get; set; }

        /// <summary>
        /// Null means the sex was not entered.
        /// </summary>
        public Sex? Sex { get; set; }

        /// <summary>
        /// Null means the birth date was not entered.
        /// </summary>
        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// Limit of 50 characters, wider than the 30 used for most text fields here.
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string BirthCityMunicipality { get; set; }

        /// <summary>
        /// Free text, limited to 30 characters.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string Nationality { get; set; }

        /// <summary>
        /// Kept as free text of at most 30 characters, not as a date or a number of days.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string WorkPermitDuration { get; set; }

        /// <summary>
        /// The address fields below are each limited to 30 characters.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string StreetAddress { get; set; }

        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string CityMunicipalityAddress { get; set; }

        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string CountryAddress { get; set; }

        /// <summary>
        /// Zvanje/zanimanje
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string Profession { get; set; }

        /// <summary>
        /// Limited to 30 characters.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string SchoolEducation { get; set; }

        /// <summary>
        /// Limited to 30 characters.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string OtherFormsOfTraining { get; set; }

        /// <summary>
        /// Datum sklapanja ugovora o radu
        /// </summary>
        public DateTime? ConclusionOfEmploymentContractDate { get; set; }

        /// <summary>
        /// Null means the start date was not entered.
        /// </summary>
        public DateTime? StartOfWorkDate { get; set; }

        /// <summary>
        /// Radno mjesto na koje je radnik primljen
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string EmployeeJobName { get; set; }

        /// <summary>
        /// Tri-state: null means not answered, which differs from false.
        /// </summary>
        public bool? IsContractForIndefinitePeriod { get; set; }

        /// <summary>
        /// Datum do kada ugovor vrijedi ako nije na neodređeno
        /// </summary>
        public DateTime? SpecifiedContractEndDate { get; set; }

        /// <summary>
        /// Probno vrijeme
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ProbationTime { get; set; }

        /// <summary>
        /// Rezultat provjere znanja
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string CheckResult { get; set; }

        /// <summary>
        /// Free text of at most 30 characters, not a numeric duration.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string DurationOfInternship { get; set; }

        /// <summary>
        /// Vrijeme polaganja i rezultat polaganja za zvanja
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string TimeAndResultOfExams { get; set; }

        /// <summary>
        /// Trajanje rada u inozemstvu
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string DurationOfWorkAbroad { get; set; }

        /// <summary>
        /// Country and place share one field, limited to 50 characters.
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string CountryAndPlaceOfWorkAbroad { get; set; }

        /// <summary>
        /// Poslovi s uvećanim trajanjem mirovinskog staža
        /// </summary>
        public bool? IsJobsWithIncreasedDurationOfService { get; set; }

        /// <summary>
        /// Razdoblje mirovinskog osiguranja koje se računa kao staž osiguranja
        /// </summary>
        public bool? IsAccountingLengthOfService { get; set; }

        /// <summary>
        /// Poslovi na kojima se utvrđuje sposobnost za rad
        /// </summary>
        public bool? IsJobsWithWorkAbilityDetermination { get; set; }

        /// <summary>
        /// Povremeno utvrđivanje sposobnosti za rad
        /// </summary>
        public bool? IsRegularDeterminationOfWorkAbility { get; set; }

        /// <summary>
        /// Glavno mjesto rada
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string MainPlaceOfWork { get; set; }

        /// <summary>
        /// Obavlja li radnik rad na više mjesta
        /// </summary>
        public bool? IsPerformingWorkInDifferentPlaces { get; set; }

        /// <summary>
        /// Tjedno radno vrijeme
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string WeeklyWorkingTime { get; set; }

        /// <summary>
        /// Propisano skraćeno radno vrijeme
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string PrescripedShortenedWorkingHours { get; set; }

        /// <summary>
        /// Duljina staža po započetku rada
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string LengthOfServiceToBeginningOfWork { get; set; }

        /// <summary>
        /// Razdoblja u kojima miruje radni odnos od... do...
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string RestingTimeOfWorkingRelationshipFromTo { get; set; }

        /// <summary>
        /// Datum prestanka radnog odnosa
        /// </summary>
        public DateTime? EmploymentTerminationDate { get; set; }

        /// <summary>
        /// Razlog prestanka radnog odnosa
        /// </summary>
        [MaxLength(400, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string EmploymentTerminationReason { get; set; }

        /// <summary>
        /// Tri-state flag; the length of the ban is kept separately in
        /// ContractedBanOfCompetitionLength.
        /// </summary>
        public bool? IsContractedBanOfCompetition { get; set; }

        /// <summary>
        /// Duljina trajanja ugovorene zabrane natjecanja
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ContractedBanOfCompetitionLength { get; set; }

        /// <summary>
        /// One of the three fields limited to 400 characters, for longer descriptive text.
        /// </summary>
        [MaxLength(400, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string PayingConditionsForExtendedRetirement { get; set; }

        /// <summary>
        /// Free text of at most 30 characters, not a date.
        /// </summary>
        [MaxLength(30, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ContributionPaymentTime { get; set; }

        /// <summary>
        /// Radnica je trudna
        /// </summary>
        public bool? IsPregnancy { get; set; }

        /// <summary>
        /// The parental flags are nullable, so an unanswered question stays distinct from no.
        /// </summary>
        public bool? IsMotherhoodOrFatherhood { get; set; }

        /// <summary>
        /// Null means not answered.
        /// </summary>
        public bool? IsSingleParent { get; set; }

        /// <summary>
        /// Null means not answered.
        /// </summary>
        public bool? IsAdoptiveParent { get; set; }

        /// <summary>
        /// Nastala profesionalna bolest
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ProfessionalIllnes { get; set; }

        /// <summary>
        /// Nastala ozljeda na radu
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string InjuryAtWork { get; set; }

        /// <summary>
        /// Radnik je profesionalno nesposoban za rad
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ProfessionalIncapacityToWork { get; set; }

        /// <summary>
        /// Neposredna opasnost od nastajanja invalidnosti
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string ImmediateDangerOfDisability { get; set; }

        /// <summary>
        /// Je li radnik invalid
        /// </summary>
        public bool? IsDisability { get; set; }

        /// <summary>
        /// Izvršenje obveza plaćanja uzdržavanja
        /// </summary>
        [MaxLength(50, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string MaintenanceObligations { get; set; }

        /// <summary>
        /// Limited to 400 characters, like the termination reason.
        /// </summary>
        [MaxLength(400, ErrorMessageResourceName = "Validation_MaxString", ErrorMessageResourceType = typeof(IXDELOR.ERV.Localization.SourceFiles.ERV))]
        public string InformationAboutAnotherEmployer { get; set; }
    }
}
