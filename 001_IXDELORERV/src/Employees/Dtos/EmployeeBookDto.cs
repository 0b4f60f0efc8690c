using Abp.AutoMapper;
using IXDELOR.ERV.Enums;
using System;

namespace IXDELOR.ERV.Employees.Dtos
{
    /// <summary>
    /// Maps only from EmployeeBook; saving goes through CreateUpdateEmployeeBookInput. It carries
    /// no length limits.
    /// </summary>
    [AutoMapFrom(typeof(EmployeeBook))]
    public class EmployeeBookDto : Abp.Application.Services.Dto.EntityDto
    {
        /// <summary>
        /// OIB
        /// </summary>
        public string Oib { get; set; }

        /// <summary>
        /// Null when not entered.
        /// </summary>
        public Sex? Sex { get; set; }

        public DateTime? BirthDate { get; set; }

        /// <summary>
        /// The text fields here mirror the input class but carry no length checks.
        /// </summary>
        public string BirthCityMunicipality { get; set; }

        public string Nationality { get; set; }

        public string WorkPermitDuration { get; set; }

        public string StreetAddress { get; set; }

        public string CityMunicipalityAddress { get; set; }

        public string CountryAddress { get; set; }

        /// <summary>
        /// Zvanje/zanimanje
        /// </summary>
        public string Profession { get; set; }

        public string SchoolEducation { get; set; }

        public string OtherFormsOfTraining { get; set; }

        /// <summary>
        /// Datum sklapanja ugovora o radu
        /// </summary>
        public DateTime? ConclusionOfEmploymentContractDate { get; set; }

        /// <summary>
        /// Null when not entered.
        /// </summary>
        public DateTime? StartOfWorkDate { get; set; }

        /// <summary>
        /// Radno mjesto na koje je radnik primljen
        /// </summary>
        public string EmployeeJobName { get; set; }

        /// <summary>
        /// Null when not answered.
        /// </summary>
        public bool? IsContractForIndefinitePeriod { get; set; }

        /// <summary>
        /// Datum do kada ugovor vrijedi ako nije na neodređeno
        /// </summary>
        public DateTime? SpecifiedContractEndDate { get; set; }

        /// <summary>
        /// Probno vrijeme
        /// </summary>
        public string ProbationTime { get; set; }

        /// <summary>
        /// Rezultat provjere znanja
        /// </summary>
        public string CheckResult { get; set; }

        /// <summary>
        /// Free text, not a number.
        /// </summary>
        public string DurationOfInternship { get; set; }

        /// <summary>
        /// Vrijeme polaganja i rezultat polaganja za zvanja
        /// </summary>
        public string TimeAndResultOfExams { get; set; }

        /// <summary>
        /// Trajanje rada u inozemstvu
        /// </summary>
        public string DurationOfWorkAbroad { get; set; }

        /// <summary>
        /// Country and place are kept in one string.
        /// </summary>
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
        public string MainPlaceOfWork { get; set; }

        /// <summary>
        /// Obavlja li radnik rad na više mjesta
        /// </summary>
        public bool? IsPerformingWorkInDifferentPlaces { get; set; }

        /// <summary>
        /// Tjedno radno vrijeme
        /// </summary>
        public string WeeklyWorkingTime { get; set; }

        /// <summary>
        /// Propisano skraćeno radno vrijeme
        /// </summary>
        public string PrescripedShortenedWorkingHours { get; set; }

        /// <summary>
        /// Duljina staža po započetku rada
        /// </summary>
        public string LengthOfServiceToBeginningOfWork { get; set; }

        /// <summary>
        /// Razdoblja u kojima miruje radni odnos od... do...
        /// </summary>
        public string RestingTimeOfWorkingRelationshipFromTo { get; set; }

        /// <summary>
        /// Datum prestanka radnog odnosa
        /// </summary>
        public DateTime? EmploymentTerminationDate { get; set; }

        /// <summary>
        /// Razlog prestanka radnog odnosa
        /// </summary>
        public string EmploymentTerminationReason { get; set; }

        /// <summary>
        /// Null when not answered.
        /// </summary>
        public bool? IsContractedBanOfCompetition { get; set; }

        /// <summary>
        /// Duljina trajanja ugovorene zabrane natjecanja
        /// </summary>
        public string ContractedBanOfCompetitionLength { get; set; }

        /// <summary>
        /// Descriptive free text.
        /// </summary>
        public string PayingConditionsForExtendedRetirement { get; set; }

        /// <summary>
        /// Free text.
        /// </summary>
        public string ContributionPaymentTime { get; set; }

        /// <summary>
        /// Radnica je trudna
        /// </summary>
        public bool? IsPregnancy { get; set; }

        /// <summary>
        /// Nullable flags, so an unanswered question stays distinct from false.
        /// </summary>
        public bool? IsMotherhoodOrFatherhood { get; set; }

        /// <summary>
        /// Nullable flag.
        /// </summary>
        public bool? IsSingleParent { get; set; }

        /// <summary>
        /// Nullable flag.
        /// </summary>
        public bool? IsAdoptiveParent { get; set; }

        /// <summary>
        /// Nastala profesionalna bolest
        /// </summary>
        public string ProfessionalIllnes { get; set; }

        /// <summary>
        /// Nastala ozljeda na radu
        /// </summary>
        public string InjuryAtWork { get; set; }

        /// <summary>
        /// Radnik je profesionalno nesposoban za rad
        /// </summary>
        public string ProfessionalIncapacityToWork { get; set; }

        /// <summary>
        /// Neposredna opasnost od nastajanja invalidnosti
        /// </summary>
        public string ImmediateDangerOfDisability { get; set; }

        /// <summary>
        /// Je li radnik invalid
        /// </summary>
        public bool? IsDisability { get; set; }

        /// <summary>
        /// Izvršenje obveza plaćanja uzdržavanja
        /// </summary>
        public string MaintenanceObligations { get; set; }

        /// <summary>
        /// Descriptive free text.
        /// </summary>
        public string InformationAboutAnotherEmployer { get; set; }
    }
}
