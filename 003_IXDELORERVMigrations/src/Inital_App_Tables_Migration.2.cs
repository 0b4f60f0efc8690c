using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using IXDELOR.ERV.EntityFrameworkCore;

namespace IXDELOR.ERV.Migrations
{
    [DbContext(typeof(ERVDbContext))]
    [Migration("20170425091230_Inital_App_Tables_Migration")]
    public partial class Inital_App_Tables_Migration : Migration
    {
        /// <summary>
        /// The model after this migration: the framework and the App tables.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "10.0.15");

            modelBuilder.Entity("Abp.Application.Editions.Edition", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long?>("DeleterUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletionTime").HasColumnType("TEXT");

                    b.Property<string>("DisplayName").HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AbpEditions");
                });

            modelBuilder.Entity("Abp.Application.Features.EditionFeatureSetting", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<int>("EditionId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<string>("Value").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AbpEditionFeatures");
                });

            modelBuilder.Entity("Abp.Application.Features.TenantFeatureSetting", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("TenantId").HasColumnType("INTEGER");

                    b.Property<string>("Value").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AbpTenantFeatures");
                });

            modelBuilder.Entity("Abp.Auditing.AuditLog", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("BrowserInfo").HasColumnType("TEXT");

                    b.Property<string>("ClientIpAddress").HasColumnType("TEXT");

                    b.Property<string>("ClientName").HasColumnType("TEXT");

                    b.Property<string>("CustomData").HasColumnType("TEXT");

                    b.Property<string>("Exception").HasColumnType("TEXT");

                    b.Property<int>("ExecutionDuration").HasColumnType("INTEGER");

                    b.Property<DateTime>("ExecutionTime").HasColumnType("TEXT");

                    b.Property<int?>("ImpersonatorTenantId").HasColumnType("INTEGER");

                    b.Property<long?>("ImpersonatorUserId").HasColumnType("INTEGER");

                    b.Property<string>("MethodName").HasColumnType("TEXT");

                    b.Property<string>("Parameters").HasColumnType("TEXT");

                    b.Property<string>("ReturnValue").HasColumnType("TEXT");

                    b.Property<string>("ServiceName").HasColumnType("TEXT");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.Property<long?>("UserId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AbpAuditLogs");
                });

            modelBuilder.Entity("Abp.Authorization.Roles.RolePermissionSetting", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<bool>("IsGranted").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("RoleId").HasColumnType("INTEGER");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("RoleId");

                    b.ToTable("AbpPermissions");
                });

            modelBuilder.Entity("Abp.Authorization.Users.UserRole", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<int>("RoleId").HasColumnType("INTEGER");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.Property<long>("UserId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("UserId");

                    b.ToTable("AbpUserRoles");
                });

            modelBuilder.Entity("Abp.Configuration.Setting", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.Property<long?>("UserId").HasColumnType("INTEGER");

                    b.Property<string>("Value").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AbpSettings");
                });

            modelBuilder.Entity("IXDELOR.ERV.AttendanceStatuses.AttendanceStatus", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AppAttendanceStatuses");
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Roles.Role", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long?>("DeleterUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletionTime").HasColumnType("TEXT");

                    b.Property<string>("Description").HasColumnType("TEXT");

                    b.Property<string>("DisplayName").HasColumnType("TEXT");

                    b.Property<bool>("IsDefault").HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.Property<bool>("IsStatic").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<string>("NormalizedName").HasColumnType("TEXT");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AbpRoles");
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Users.User", b =>
                {
                    b.Property<long>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long?>("DeleterUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletionTime").HasColumnType("TEXT");

                    b.Property<string>("EmailAddress").HasColumnType("TEXT");

                    b.Property<bool>("IsActive").HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.Property<bool>("IsEmailConfirmed").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<string>("NormalizedEmailAddress").HasColumnType("TEXT");

                    b.Property<string>("NormalizedUserName").HasColumnType("TEXT");

                    b.Property<string>("Password").HasColumnType("TEXT");

                    b.Property<string>("SecurityStamp").HasColumnType("TEXT");

                    b.Property<string>("Surname").HasColumnType("TEXT");

                    b.Property<int?>("TenantId").HasColumnType("INTEGER");

                    b.Property<string>("UserName").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AbpUsers");
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Users.UserRoleDepartment", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("DepartmentId").HasColumnType("INTEGER");

                    b.Property<int>("RoleId").HasColumnType("INTEGER");

                    b.Property<long>("UserId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("RoleId");

                    b.HasIndex("UserId");

                    b.ToTable("AppUserRoleDepartments");
                });

            modelBuilder.Entity("IXDELOR.ERV.Companies.Company", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("Address").HasColumnType("TEXT");

                    b.Property<string>("City").HasColumnType("TEXT");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<string>("PostalNumber").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppCompanies");
                });

            modelBuilder.Entity("IXDELOR.ERV.Departments.Department", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppDepartments");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.Device", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<int>("DeviceModel").HasColumnType("INTEGER");

                    b.Property<string>("IpAddress").HasColumnType("TEXT");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.Property<int>("Port").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AppDevices");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.DeviceAttendanceStatus", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("AttendanceStatusId").HasColumnType("INTEGER");

                    b.Property<int>("DeviceId").HasColumnType("INTEGER");

                    b.Property<int>("DeviceModelAttendanceStatusId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AttendanceStatusId");

                    b.HasIndex("DeviceId");

                    b.HasIndex("DeviceModelAttendanceStatusId");

                    b.ToTable("AppDeviceAttendanceStatuses");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.DeviceInformation", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("DeviceId").HasColumnType("INTEGER");

                    b.Property<int?>("FaceCapacity").HasColumnType("INTEGER");

                    b.Property<int?>("FaceCount").HasColumnType("INTEGER");

                    b.Property<int?>("FingerprintCapacity").HasColumnType("INTEGER");

                    b.Property<int?>("FingerprintCount").HasColumnType("INTEGER");

                    b.Property<string>("FirmwareVersion").HasColumnType("TEXT");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<string>("Model").HasColumnType("TEXT");

                    b.Property<int?>("RecordCapacity").HasColumnType("INTEGER");

                    b.Property<int?>("RecordCount").HasColumnType("INTEGER");

                    b.Property<string>("SdkVersion").HasColumnType("TEXT");

                    b.Property<string>("SerialNumber").HasColumnType("TEXT");

                    b.Property<int?>("UserCapacity").HasColumnType("INTEGER");

                    b.Property<int?>("UserCount").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("DeviceId");

                    b.ToTable("AppDeviceInformations");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.DeviceModelAttendanceStatus", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int?>("DefaultAttendanceStatusNumber").HasColumnType("INTEGER");

                    b.Property<int>("DeviceModel").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AppDeviceModelAttendanceStatuses");
                });

            modelBuilder.Entity("IXDELOR.ERV.Employees.Employee", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<bool>("AutomaticAttendanceStatusAssignment").HasColumnType("INTEGER");

                    b.Property<bool>("AutomaticShiftAssignment").HasColumnType("INTEGER");

                    b.Property<string>("CellPhone").HasColumnType("TEXT");

                    b.Property<int?>("CompanyId").HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<int?>("DepartmentId").HasColumnType("INTEGER");

                    b.Property<string>("DeviceCardNumber").HasColumnType("TEXT");

                    b.Property<string>("DevicePassword").HasColumnType("TEXT");

                    b.Property<string>("Email").HasColumnType("TEXT");

                    b.Property<bool>("IsDeviceAdministrator").HasColumnType("INTEGER");

                    b.Property<bool>("IsEmployed").HasColumnType("INTEGER");

                    b.Property<string>("NameAndSurname").HasColumnType("TEXT");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.Property<int?>("ShiftGroupId").HasColumnType("INTEGER");

                    b.Property<int?>("ShiftId").HasColumnType("INTEGER");

                    b.Property<string>("Telephone").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("CompanyId");

                    b.HasIndex("DepartmentId");

                    b.HasIndex("ShiftGroupId");

                    b.HasIndex("ShiftId");

                    b.ToTable("AppEmployees");
                });

            modelBuilder.Entity("IXDELOR.ERV.Employees.EmployeeBook", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("BirthCityMunicipality").HasColumnType("TEXT");

                    b.Property<DateTime?>("BirthDate").HasColumnType("TEXT");

                    b.Property<string>("CheckResult").HasColumnType("TEXT");

                    b.Property<string>("CityMunicipalityAddress").HasColumnType("TEXT");

                    b.Property<DateTime?>("ConclusionOfEmploymentContractDate").HasColumnType("TEXT");

                    b.Property<string>("ContractedBanOfCompetitionLength").HasColumnType("TEXT");

                    b.Property<string>("ContributionPaymentTime").HasColumnType("TEXT");

                    b.Property<string>("CountryAddress").HasColumnType("TEXT");

                    b.Property<string>("CountryAndPlaceOfWorkAbroad").HasColumnType("TEXT");

                    b.Property<string>("DurationOfInternship").HasColumnType("TEXT");

                    b.Property<string>("DurationOfWorkAbroad").HasColumnType("TEXT");

                    b.Property<int>("EmployeeId").HasColumnType("INTEGER");

                    b.Property<string>("EmployeeJobName").HasColumnType("TEXT");

                    b.Property<DateTime?>("EmploymentTerminationDate").HasColumnType("TEXT");

                    b.Property<string>("EmploymentTerminationReason").HasColumnType("TEXT");

                    b.Property<string>("ImmediateDangerOfDisability").HasColumnType("TEXT");

                    b.Property<string>("InformationAboutAnotherEmployer").HasColumnType("TEXT");

                    b.Property<string>("InjuryAtWork").HasColumnType("TEXT");

                    b.Property<bool?>("IsAccountingLengthOfService").HasColumnType("INTEGER");

                    b.Property<bool?>("IsAdoptiveParent").HasColumnType("INTEGER");

                    b.Property<bool?>("IsContractForIndefinitePeriod").HasColumnType("INTEGER");

                    b.Property<bool?>("IsContractedBanOfCompetition").HasColumnType("INTEGER");

                    b.Property<bool?>("IsDisability").HasColumnType("INTEGER");

                    b.Property<bool?>("IsJobsWithIncreasedDurationOfService").HasColumnType("INTEGER");

                    b.Property<bool?>("IsJobsWithWorkAbilityDetermination").HasColumnType("INTEGER");

                    b.Property<bool?>("IsMotherhoodOrFatherhood").HasColumnType("INTEGER");

                    b.Property<bool?>("IsPerformingWorkInDifferentPlaces").HasColumnType("INTEGER");

                    b.Property<bool?>("IsPregnancy").HasColumnType("INTEGER");

                    b.Property<bool?>("IsRegularDeterminationOfWorkAbility").HasColumnType("INTEGER");

                    b.Property<bool?>("IsSingleParent").HasColumnType("INTEGER");

                    b.Property<string>("LengthOfServiceToBeginningOfWork").HasColumnType("TEXT");

                    b.Property<string>("MainPlaceOfWork").HasColumnType("TEXT");

                    b.Property<string>("MaintenanceObligations").HasColumnType("TEXT");

                    b.Property<string>("Nationality").HasColumnType("TEXT");

                    b.Property<string>("Oib").HasColumnType("TEXT");

                    b.Property<string>("OtherFormsOfTraining").HasColumnType("TEXT");

                    b.Property<string>("PayingConditionsForExtendedRetirement").HasColumnType("TEXT");

                    b.Property<string>("PrescripedShortenedWorkingHours").HasColumnType("TEXT");

                    b.Property<string>("ProbationTime").HasColumnType("TEXT");

                    b.Property<string>("Profession").HasColumnType("TEXT");

                    b.Property<string>("ProfessionalIllnes").HasColumnType("TEXT");

                    b.Property<string>("ProfessionalIncapacityToWork").HasColumnType("TEXT");

                    b.Property<string>("RestingTimeOfWorkingRelationshipFromTo").HasColumnType("TEXT");

                    b.Property<string>("SchoolEducation").HasColumnType("TEXT");

                    b.Property<int?>("Sex").HasColumnType("INTEGER");

                    b.Property<DateTime?>("SpecifiedContractEndDate").HasColumnType("TEXT");

                    b.Property<DateTime?>("StartOfWorkDate").HasColumnType("TEXT");

                    b.Property<string>("StreetAddress").HasColumnType("TEXT");

                    b.Property<string>("TimeAndResultOfExams").HasColumnType("TEXT");

                    b.Property<string>("WeeklyWorkingTime").HasColumnType("TEXT");

                    b.Property<string>("WorkPermitDuration").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId").IsUnique();

                    b.ToTable("AppEmployeeBooks");
                });

            modelBuilder.Entity("IXDELOR.ERV.Events.Event", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("BeginningAttendanceStatusId").HasColumnType("INTEGER");

                    b.Property<int>("EndingAttendanceStatusId").HasColumnType("INTEGER");

                    b.Property<bool>("IsCalculatedInWorkingTime").HasColumnType("INTEGER");

                    b.Property<bool>("IsMain").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("BeginningAttendanceStatusId");

                    b.HasIndex("EndingAttendanceStatusId");

                    b.ToTable("AppEvents");
                });

            modelBuilder.Entity("IXDELOR.ERV.Faces.Face", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("AlgorithmVersion").HasColumnType("TEXT");

                    b.Property<int>("DeviceModel").HasColumnType("INTEGER");

                    b.Property<int>("EmployeeId").HasColumnType("INTEGER");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.Property<string>("Template").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId");

                    b.ToTable("AppFaces");
                });

            modelBuilder.Entity("IXDELOR.ERV.Fingerprints.Fingerprint", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("AlgorithmVersion").HasColumnType("TEXT");

                    b.Property<int>("DeviceModel").HasColumnType("INTEGER");

                    b.Property<int>("EmployeeId").HasColumnType("INTEGER");

                    b.Property<int>("Number").HasColumnType("INTEGER");

                    b.Property<string>("Template").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId");

                    b.ToTable("AppFingerprints");
                });

            modelBuilder.Entity("IXDELOR.ERV.Holidays.Holiday", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("Date").HasColumnType("TEXT");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppHolidays");
                });

            modelBuilder.Entity("IXDELOR.ERV.MultiTenancy.Tenant", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long?>("DeleterUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletionTime").HasColumnType("TEXT");

                    b.Property<int?>("EditionId").HasColumnType("INTEGER");

                    b.Property<bool>("IsActive").HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<string>("TenancyName").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("EditionId");

                    b.ToTable("AbpTenants");
                });

            modelBuilder.Entity("IXDELOR.ERV.Records.Record", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("AttendanceStatusId").HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long?>("DeleterUserId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("DeletionTime").HasColumnType("TEXT");

                    b.Property<int?>("DeviceId").HasColumnType("INTEGER");

                    b.Property<int>("EmployeeId").HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted").HasColumnType("INTEGER");

                    b.Property<bool>("IsManual").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<int?>("SignInMethod").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("AttendanceStatusId");

                    b.HasIndex("DeviceId");

                    b.HasIndex("EmployeeId");

                    b.ToTable("AppRecords");
                });

            modelBuilder.Entity("IXDELOR.ERV.Reports.WorkingTimeReport", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<long>("AbsenceAtTheRequestOfTheWorker").HasColumnType("INTEGER");

                    b.Property<long>("AbsenceFromWorkWithoutAuthorization").HasColumnType("INTEGER");

                    b.Property<long>("ComplicationsInPregnancy").HasColumnType("INTEGER");

                    b.Property<DateTime>("CreationTime").HasColumnType("TEXT");

                    b.Property<long?>("CreatorUserId").HasColumnType("INTEGER");

                    b.Property<long>("DailyRest").HasColumnType("INTEGER");

                    b.Property<long>("DailyWork").HasColumnType("INTEGER");

                    b.Property<long>("DailyWorkOnHolidayAndOnADayOf").HasColumnType("INTEGER");

                    b.Property<DateTime>("Date").HasColumnType("TEXT");

                    b.Property<int>("EmployeeId").HasColumnType("INTEGER");

                    b.Property<DateTime?>("EndOfWork").HasColumnType("TEXT");

                    b.Property<long>("FieldWork").HasColumnType("INTEGER");

                    b.Property<int?>("HolidayId").HasColumnType("INTEGER");

                    b.Property<long>("HoursOfOutagesWithoutLaborersGuilt").HasColumnType("INTEGER");

                    b.Property<long>("HoursOfPaidLeave").HasColumnType("INTEGER");

                    b.Property<long>("HoursOfStandby").HasColumnType("INTEGER");

                    b.Property<long>("HoursOfUnpaidLeave").HasColumnType("INTEGER");

                    b.Property<long>("HoursOffOfWork").HasColumnType("INTEGER");

                    b.Property<long>("HoursSpentInStrike").HasColumnType("INTEGER");

                    b.Property<DateTime?>("LastModificationTime").HasColumnType("TEXT");

                    b.Property<long?>("LastModifierUserId").HasColumnType("INTEGER");

                    b.Property<long>("MaternityLeave").HasColumnType("INTEGER");

                    b.Property<long>("NightWork").HasColumnType("INTEGER");

                    b.Property<long>("NightWorkOnHolidayAndOnADayOf").HasColumnType("INTEGER");

                    b.Property<long>("OvertimeDailyWork").HasColumnType("INTEGER");

                    b.Property<long>("OvertimeNightWork").HasColumnType("INTEGER");

                    b.Property<long>("PaidNonWorkingDaysAndHolidays").HasColumnType("INTEGER");

                    b.Property<long>("ParentalLeave").HasColumnType("INTEGER");

                    b.Property<long>("PauseOfEmployment").HasColumnType("INTEGER");

                    b.Property<long>("SickLeave").HasColumnType("INTEGER");

                    b.Property<DateTime?>("StartOfWork").HasColumnType("TEXT");

                    b.Property<long>("TotalDailyWorkingTime").HasColumnType("INTEGER");

                    b.Property<long>("UseOfOtherRightsInAccordanceWithOtherRegulations").HasColumnType("INTEGER");

                    b.Property<long>("Vacation").HasColumnType("INTEGER");

                    b.Property<long>("WeekVacation").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("EmployeeId");

                    b.HasIndex("HolidayId");

                    b.ToTable("AppWorkingTimeReports");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.Shift", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<bool>("AutomaticAttendanceStatusAssignment").HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.Property<int>("ShiftTypeValue").HasColumnType("INTEGER");

                    b.Property<int?>("WeeklyFundHours").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("AppShifts");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftDay", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int?>("DailyFundHours").HasColumnType("INTEGER");

                    b.Property<int>("DayNumber").HasColumnType("INTEGER");

                    b.Property<int?>("EarlyLeaveMinuteTolerance").HasColumnType("INTEGER");

                    b.Property<bool>("IsOvertimeAfterShiftEndingEnabled").HasColumnType("INTEGER");

                    b.Property<bool>("IsOvertimeBeforeShiftBeginningEnabled").HasColumnType("INTEGER");

                    b.Property<int?>("LateArrivalMinuteTolerance").HasColumnType("INTEGER");

                    b.Property<DateTime?>("OvertimeAfterShiftEndingTime").HasColumnType("TEXT");

                    b.Property<DateTime?>("OvertimeBeforeShiftBeginningTime").HasColumnType("TEXT");

                    b.Property<DateTime?>("RegistrationEndTime").HasColumnType("TEXT");

                    b.Property<DateTime?>("RegistrationStartTime").HasColumnType("TEXT");

                    b.Property<DateTime?>("ShiftBeginningTime").HasColumnType("TEXT");

                    b.Property<DateTime?>("ShiftEndingTime").HasColumnType("TEXT");

                    b.Property<int>("ShiftId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ShiftId");

                    b.ToTable("AppShiftDays");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftGroup", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<string>("Name").HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppShiftGroups");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftGroupShift", b =>
                {
                    b.Property<int>("Id").ValueGeneratedOnAdd().HasColumnType("INTEGER");

                    b.Property<int>("ShiftGroupId").HasColumnType("INTEGER");

                    b.Property<int>("ShiftId").HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("ShiftGroupId");

                    b.HasIndex("ShiftId");

                    b.ToTable("AppShiftGroupShifts");
                });

            modelBuilder.Entity("Abp.Authorization.Roles.RolePermissionSetting", b =>
                {
                    b.HasOne("IXDELOR.ERV.Authorization.Roles.Role", null).WithMany("Permissions").HasForeignKey("RoleId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                });

            modelBuilder.Entity("Abp.Authorization.Users.UserRole", b =>
                {
                    b.HasOne("IXDELOR.ERV.Authorization.Users.User", null).WithMany("Roles").HasForeignKey("UserId").OnDelete(DeleteBehavior.Cascade).IsRequired();
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Users.UserRoleDepartment", b =>
                {
                    b.HasOne("IXDELOR.ERV.Departments.Department", "Department").WithMany().HasForeignKey("DepartmentId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Authorization.Roles.Role", "Role").WithMany().HasForeignKey("RoleId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Authorization.Users.User", "User").WithMany("UserRoleDepartments").HasForeignKey("UserId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Department");

                    b.Navigation("Role");

                    b.Navigation("User");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.DeviceAttendanceStatus", b =>
                {
                    b.HasOne("IXDELOR.ERV.AttendanceStatuses.AttendanceStatus", "AttendanceStatus").WithMany().HasForeignKey("AttendanceStatusId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Devices.Device", "Device").WithMany().HasForeignKey("DeviceId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Devices.DeviceModelAttendanceStatus", "DeviceModelAttendanceStatus").WithMany().HasForeignKey("DeviceModelAttendanceStatusId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("AttendanceStatus");

                    b.Navigation("Device");

                    b.Navigation("DeviceModelAttendanceStatus");
                });

            modelBuilder.Entity("IXDELOR.ERV.Devices.DeviceInformation", b =>
                {
                    b.HasOne("IXDELOR.ERV.Devices.Device", "Device").WithMany().HasForeignKey("DeviceId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Device");
                });

            modelBuilder.Entity("IXDELOR.ERV.Employees.Employee", b =>
                {
                    b.HasOne("IXDELOR.ERV.Companies.Company", "Company").WithMany().HasForeignKey("CompanyId").OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("IXDELOR.ERV.Departments.Department", "Department").WithMany().HasForeignKey("DepartmentId").OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("IXDELOR.ERV.Shifts.ShiftGroup", "ShiftGroup").WithMany().HasForeignKey("ShiftGroupId").OnDelete(DeleteBehavior.SetNull);

                    b.HasOne("IXDELOR.ERV.Shifts.Shift", "Shift").WithMany().HasForeignKey("ShiftId").OnDelete(DeleteBehavior.SetNull);

                    b.Navigation("Company");

                    b.Navigation("Department");

                    b.Navigation("Shift");

                    b.Navigation("ShiftGroup");
                });

            modelBuilder.Entity("IXDELOR.ERV.Employees.EmployeeBook", b =>
                {
                    b.HasOne("IXDELOR.ERV.Employees.Employee", "Employee").WithOne("EmployeeBook").HasForeignKey("IXDELOR.ERV.Employees.EmployeeBook", "EmployeeId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("IXDELOR.ERV.Events.Event", b =>
                {
                    b.HasOne("IXDELOR.ERV.AttendanceStatuses.AttendanceStatus", "BeginningAttendanceStatus").WithMany().HasForeignKey("BeginningAttendanceStatusId").OnDelete(DeleteBehavior.Restrict).IsRequired();

                    b.HasOne("IXDELOR.ERV.AttendanceStatuses.AttendanceStatus", "EndingAttendanceStatus").WithMany().HasForeignKey("EndingAttendanceStatusId").OnDelete(DeleteBehavior.Restrict).IsRequired();

                    b.Navigation("BeginningAttendanceStatus");

                    b.Navigation("EndingAttendanceStatus");
                });

            modelBuilder.Entity("IXDELOR.ERV.Faces.Face", b =>
                {
                    b.HasOne("IXDELOR.ERV.Employees.Employee", "Employee").WithMany().HasForeignKey("EmployeeId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("IXDELOR.ERV.Fingerprints.Fingerprint", b =>
                {
                    b.HasOne("IXDELOR.ERV.Employees.Employee", "Employee").WithMany().HasForeignKey("EmployeeId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("IXDELOR.ERV.MultiTenancy.Tenant", b =>
                {
                    b.HasOne("Abp.Application.Editions.Edition", "Edition").WithMany().HasForeignKey("EditionId");

                    b.Navigation("Edition");
                });

            modelBuilder.Entity("IXDELOR.ERV.Records.Record", b =>
                {
                    b.HasOne("IXDELOR.ERV.AttendanceStatuses.AttendanceStatus", "AttendanceStatus").WithMany().HasForeignKey("AttendanceStatusId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Devices.Device", "Device").WithMany().HasForeignKey("DeviceId");

                    b.HasOne("IXDELOR.ERV.Employees.Employee", "Employee").WithMany().HasForeignKey("EmployeeId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("AttendanceStatus");

                    b.Navigation("Device");

                    b.Navigation("Employee");
                });

            modelBuilder.Entity("IXDELOR.ERV.Reports.WorkingTimeReport", b =>
                {
                    b.HasOne("IXDELOR.ERV.Employees.Employee", "Employee").WithMany().HasForeignKey("EmployeeId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Holidays.Holiday", "Holiday").WithMany().HasForeignKey("HolidayId");

                    b.Navigation("Employee");

                    b.Navigation("Holiday");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftDay", b =>
                {
                    b.HasOne("IXDELOR.ERV.Shifts.Shift", "Shift").WithMany("ShiftDays").HasForeignKey("ShiftId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Shift");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftGroupShift", b =>
                {
                    b.HasOne("IXDELOR.ERV.Shifts.ShiftGroup", "ShiftGroup").WithMany("ShiftGroupShifts").HasForeignKey("ShiftGroupId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.HasOne("IXDELOR.ERV.Shifts.Shift", "Shift").WithMany().HasForeignKey("ShiftId").OnDelete(DeleteBehavior.Cascade).IsRequired();

                    b.Navigation("Shift");

                    b.Navigation("ShiftGroup");
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Roles.Role", b =>
                {
                    b.Navigation("Permissions");
                });

            modelBuilder.Entity("IXDELOR.ERV.Authorization.Users.User", b =>
                {
                    b.Navigation("Roles");

                    b.Navigation("UserRoleDepartments");
                });

            modelBuilder.Entity("IXDELOR.ERV.Employees.Employee", b =>
                {
                    b.Navigation("EmployeeBook");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.Shift", b =>
                {
                    b.Navigation("ShiftDays");
                });

            modelBuilder.Entity("IXDELOR.ERV.Shifts.ShiftGroup", b =>
                {
                    b.Navigation("ShiftGroupShifts");
                });
#pragma warning restore 612, 618
        
#pragma warning restore 612, 618
        }
    }
}
