/*
 * Builds the SQLite schema for the attendance tables through Entity Framework Core's migration
 * API. Up creates twenty tables with their keys, foreign keys and indexes, and Down drops the same
 * twenty tables. Up creates the tables that reference nothing first, then each dependent table
 * after every table it points to. The foreign keys on AppUserRoleDepartments point at AbpRoles and
 * AbpUsers, which Up does not create. Down runs the other way round, removing each referencing
 * table before the tables it references.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using IXDELOR.ERV.EntityFrameworkCore;

namespace IXDELOR.ERV.Migrations
{
    public partial class Inital_App_Tables_Migration : Migration
    {
        /// <summary>
        /// Creates the App tables of the attendance domain.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Attendance statuses are the hub of several foreign keys further down: events, device
            // mappings and records all point at this table's Id. Number is a separate integer with
            // no index or unique constraint, so the schema accepts two rows with the same Number.
            // The Sqlite:Autoincrement annotation adds SQLite's AUTOINCREMENT keyword to the
            // integer primary key. SQLite then never hands out an Id again after its row is
            // deleted, so old Ids stay unique over the table's lifetime.
            migrationBuilder.CreateTable(
                name: "AppAttendanceStatuses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the only constraint here, because this table references
                    // nothing. That lets Up create it before any table that points at it.
                    table.PrimaryKey("PK_AppAttendanceStatuses", x => x.Id);
                });

            // Companies have no required columns besides Id, so a row can be inserted with every
            // text field null. Employees link here through a nullable CompanyId.
            migrationBuilder.CreateTable(
                name: "AppCompanies",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Address = table.Column<string>(type: "TEXT", nullable: true),
                    PostalNumber = table.Column<string>(type: "TEXT", nullable: true),
                    City = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Only the key constraint; employees reference this Id with ON DELETE SET
                    // NULL, so deleting a company keeps its employees.
                    table.PrimaryKey("PK_AppCompanies", x => x.Id);
                });

            // Departments are referenced twice: by employees, where deletion clears the link, and
            // by user/role/department rows, where deletion removes the row.
            migrationBuilder.CreateTable(
                name: "AppDepartments",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Deleting a department here therefore both nulls AppEmployees.DepartmentId
                    // and deletes its AppUserRoleDepartments rows.
                    table.PrimaryKey("PK_AppDepartments", x => x.Id);
                });

            // DefaultAttendanceStatusNumber is a nullable plain integer rather than a foreign key.
            // The database does not check it against AppAttendanceStatuses, whose rows are
            // referenced elsewhere by Id, not by Number. DeviceModel is a required integer with no
            // foreign key.
            migrationBuilder.CreateTable(
                name: "AppDeviceModelAttendanceStatuses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    DefaultAttendanceStatusNumber = table.Column<int>(type: "INTEGER", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    DeviceModel = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Rows here are referenced by AppDeviceAttendanceStatuses with cascade delete,
                    // so removing one removes every device mapping built on it.
                    table.PrimaryKey("PK_AppDeviceModelAttendanceStatuses", x => x.Id);
                });

            // Port and DeviceModel are non-nullable integers, so every insert must supply them,
            // while Name and IpAddress may be null. SQLite has no date type, so CreationTime is a
            // DateTime mapped to a TEXT column.
            migrationBuilder.CreateTable(
                name: "AppDevices",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    IpAddress = table.Column<string>(type: "TEXT", nullable: true),
                    Port = table.Column<int>(type: "INTEGER", nullable: false),
                    DeviceModel = table.Column<int>(type: "INTEGER", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Three tables reference devices: AppDeviceAttendanceStatuses and
                    // AppDeviceInformations cascade on delete, while AppRecords uses the default
                    // action, which blocks the delete while records still point here.
                    table.PrimaryKey("PK_AppDevices", x => x.Id);
                });

            // Date is required and stored as TEXT. There is no unique index on Date, so the schema
            // allows two holidays on the same day.
            migrationBuilder.CreateTable(
                name: "AppHolidays",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Working time reports reference holidays through a nullable HolidayId whose
                    // foreign key has no delete action. A holiday still named by a report cannot
                    // be deleted until the report's HolidayId changes.
                    table.PrimaryKey("PK_AppHolidays", x => x.Id);
                });

            // Shift groups bundle shifts through the AppShiftGroupShifts join table. Employees
            // reference a group directly through a nullable ShiftGroupId.
            migrationBuilder.CreateTable(
                name: "AppShiftGroups",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Deleting a group cascades to its join rows and sets
                    // AppEmployees.ShiftGroupId to null.
                    table.PrimaryKey("PK_AppShiftGroups", x => x.Id);
                });

            // SQLite has no boolean type, so the bool columns here and in later tables are INTEGER
            // columns holding 0 or 1. WeeklyFundHours is nullable, while ShiftTypeValue and
            // AutomaticAttendanceStatusAssignment must always be given.
            migrationBuilder.CreateTable(
                name: "AppShifts",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    WeeklyFundHours = table.Column<int>(type: "INTEGER", nullable: true),
                    AutomaticAttendanceStatusAssignment = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShiftTypeValue = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // A shift is the principal for AppShiftDays and AppShiftGroupShifts, both
                    // cascading, and for AppEmployees.ShiftId, which is set to null. Deleting one
                    // shift can therefore touch three tables.
                    table.PrimaryKey("PK_AppShifts", x => x.Id);
                });

            // Each event refers to two attendance statuses, one as its beginning and one as its
            // ending. Both columns are required, so an event cannot be stored without both
            // statuses existing.
            migrationBuilder.CreateTable(
                name: "AppEvents",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    BeginningAttendanceStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    EndingAttendanceStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    IsMain = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsCalculatedInWorkingTime = table.Column<bool>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Created only after AppAttendanceStatuses exists, because both foreign keys
                    // below target that table.
                    table.PrimaryKey("PK_AppEvents", x => x.Id);
                    // Restrict makes the database refuse to delete an attendance status while any
                    // event uses it as a beginning status, instead of removing the event.
                    table.ForeignKey(
                        name: "FK_AppEvents_AppAttendanceStatuses_BeginningAttendanceStatusId",
                        column: x => x.BeginningAttendanceStatusId,
                        principalTable: "AppAttendanceStatuses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    // The same restriction applies for the ending status. For example, deleting
                    // status 3 fails if any event has 3 in either column, even though records and
                    // device mappings on status 3 would otherwise cascade.
                    table.ForeignKey(
                        name: "FK_AppEvents_AppAttendanceStatuses_EndingAttendanceStatusId",
                        column: x => x.EndingAttendanceStatusId,
                        principalTable: "AppAttendanceStatuses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // UserId is a long while RoleId and DepartmentId are ints, matching the key types of
            // the tables they reference. Each row ties one user, one role and one department
            // together. No unique index covers the three columns, so identical triples are
            // allowed.
            migrationBuilder.CreateTable(
                name: "AppUserRoleDepartments",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    UserId = table.Column<long>(type: "INTEGER", nullable: false),
                    RoleId = table.Column<int>(type: "INTEGER", nullable: false),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // A surrogate Id is the key rather than a composite of the three foreign keys.
                    table.PrimaryKey("PK_AppUserRoleDepartments", x => x.Id);
                    // Deleting a role removes every user/role/department row that names it.
                    table.ForeignKey(
                        name: "FK_AppUserRoleDepartments_AbpRoles_RoleId",
                        column: x => x.RoleId,
                        principalTable: "AbpRoles",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a user removes that user's rows. This table and AbpRoles are the
                    // only links from the attendance tables to those two tables.
                    table.ForeignKey(
                        name: "FK_AppUserRoleDepartments_AbpUsers_UserId",
                        column: x => x.UserId,
                        principalTable: "AbpUsers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a department removes its rows here, and the SET NULL key on
                    // AppEmployees clears the same department from employees.
                    table.ForeignKey(
                        name: "FK_AppUserRoleDepartments_AppDepartments_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "AppDepartments",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Maps a device to an attendance status and to a device-model status. All three
            // foreign keys are required and all cascade, so removing any one of the three parents
            // removes the mapping.
            migrationBuilder.CreateTable(
                name: "AppDeviceAttendanceStatuses",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DeviceId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttendanceStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    DeviceModelAttendanceStatusId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Created after AppDevices, AppAttendanceStatuses and
                    // AppDeviceModelAttendanceStatuses, which its keys reference.
                    table.PrimaryKey("PK_AppDeviceAttendanceStatuses", x => x.Id);
                    // Cascade from AppAttendanceStatuses; it only takes effect if no AppEvents row
                    // blocks that status's delete.
                    table.ForeignKey(
                        name: "FK_AppDeviceAttendanceStatuses_AppAttendanceStatuses_AttendanceStatusId",
                        column: x => x.AttendanceStatusId,
                        principalTable: "AppAttendanceStatuses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from the device-model status table.
                    table.ForeignKey(
                        name: "FK_AppDeviceAttendanceStatuses_AppDeviceModelAttendanceStatuses_DeviceModelAttendanceStatusId",
                        column: x => x.DeviceModelAttendanceStatusId,
                        principalTable: "AppDeviceModelAttendanceStatuses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Cascade from devices, so deleting a device clears all its status mappings.
                    table.ForeignKey(
                        name: "FK_AppDeviceAttendanceStatuses_AppDevices_DeviceId",
                        column: x => x.DeviceId,
                        principalTable: "AppDevices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds counters and text details for one device, all nullable apart from DeviceId.
            // LastModificationTime is nullable, so a row can exist before any value has been
            // stored. The DeviceId index is not unique, so the schema allows more than one row per
            // device.
            migrationBuilder.CreateTable(
                name: "AppDeviceInformations",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DeviceId = table.Column<int>(type: "INTEGER", nullable: false),
                    UserCapacity = table.Column<int>(type: "INTEGER", nullable: true),
                    UserCount = table.Column<int>(type: "INTEGER", nullable: true),
                    RecordCapacity = table.Column<int>(type: "INTEGER", nullable: true),
                    RecordCount = table.Column<int>(type: "INTEGER", nullable: true),
                    FingerprintCapacity = table.Column<int>(type: "INTEGER", nullable: true),
                    FingerprintCount = table.Column<int>(type: "INTEGER", nullable: true),
                    FaceCapacity = table.Column<int>(type: "INTEGER", nullable: true),
                    FaceCount = table.Column<int>(type: "INTEGER", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    FirmwareVersion = table.Column<string>(type: "TEXT", nullable: true),
                    SdkVersion = table.Column<string>(type: "TEXT", nullable: true),
                    Model = table.Column<string>(type: "TEXT", nullable: true),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Created after AppDevices, the only table it references.
                    table.PrimaryKey("PK_AppDeviceInformations", x => x.Id);
                    // Deleting a device deletes its information rows with it.
                    table.ForeignKey(
                        name: "FK_AppDeviceInformations_AppDevices_DeviceId",
                        column: x => x.DeviceId,
                        principalTable: "AppDevices",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Employees are the principal for five dependent tables: books, faces, fingerprints,
            // records and working time reports. All four of the employee's own links are nullable,
            // so an employee can exist with no company, shift, shift group or department. The
            // Automatic* flags and IsEmployed are required 0/1 integers.
            migrationBuilder.CreateTable(
                name: "AppEmployees",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    NameAndSurname = table.Column<string>(type: "TEXT", nullable: true),
                    DevicePassword = table.Column<string>(type: "TEXT", nullable: true),
                    DeviceCardNumber = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeviceAdministrator = table.Column<bool>(type: "INTEGER", nullable: false),
                    Telephone = table.Column<string>(type: "TEXT", nullable: true),
                    CellPhone = table.Column<string>(type: "TEXT", nullable: true),
                    Email = table.Column<string>(type: "TEXT", nullable: true),
                    IsEmployed = table.Column<bool>(type: "INTEGER", nullable: false),
                    AutomaticAttendanceStatusAssignment = table.Column<bool>(type: "INTEGER", nullable: false),
                    AutomaticShiftAssignment = table.Column<bool>(type: "INTEGER", nullable: false),
                    CompanyId = table.Column<int>(type: "INTEGER", nullable: true),
                    ShiftId = table.Column<int>(type: "INTEGER", nullable: true),
                    ShiftGroupId = table.Column<int>(type: "INTEGER", nullable: true),
                    DepartmentId = table.Column<int>(type: "INTEGER", nullable: true),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // This table must come after AppCompanies, AppDepartments, AppShiftGroups and
                    // AppShifts, and before every table that holds an EmployeeId.
                    table.PrimaryKey("PK_AppEmployees", x => x.Id);
                    // SET NULL needs a nullable column; CompanyId is nullable, so deleting a
                    // company leaves its employees in place with no company.
                    table.ForeignKey(
                        name: "FK_AppEmployees_AppCompanies_CompanyId",
                        column: x => x.CompanyId,
                        principalTable: "AppCompanies",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a department leaves its employees with a null DepartmentId.
                    table.ForeignKey(
                        name: "FK_AppEmployees_AppDepartments_DepartmentId",
                        column: x => x.DepartmentId,
                        principalTable: "AppDepartments",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a shift group leaves its employees with a null ShiftGroupId.
                    table.ForeignKey(
                        name: "FK_AppEmployees_AppShiftGroups_ShiftGroupId",
                        column: x => x.ShiftGroupId,
                        principalTable: "AppShiftGroups",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Deleting a shift nulls ShiftId on employees while its AppShiftDays and
                    // AppShiftGroupShifts rows are deleted.
                    table.ForeignKey(
                        name: "FK_AppEmployees_AppShifts_ShiftId",
                        column: x => x.ShiftId,
                        principalTable: "AppShifts",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                });

            // Each row describes one day of a shift, keyed by ShiftId and DayNumber. No unique
            // index covers that pair, so the schema allows duplicate days for a shift. The time
            // columns are DateTime values stored as TEXT and are all nullable. The two overtime
            // booleans are required, while their times may be null.
            migrationBuilder.CreateTable(
                name: "AppShiftDays",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ShiftId = table.Column<int>(type: "INTEGER", nullable: false),
                    DayNumber = table.Column<int>(type: "INTEGER", nullable: false),
                    ShiftBeginningTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ShiftEndingTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RegistrationStartTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RegistrationEndTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LateArrivalMinuteTolerance = table.Column<int>(type: "INTEGER", nullable: true),
                    EarlyLeaveMinuteTolerance = table.Column<int>(type: "INTEGER", nullable: true),
                    IsOvertimeBeforeShiftBeginningEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    OvertimeBeforeShiftBeginningTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsOvertimeAfterShiftEndingEnabled = table.Column<bool>(type: "INTEGER", nullable: false),
                    OvertimeAfterShiftEndingTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DailyFundHours = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Created after AppShifts, which owns these rows.
                    table.PrimaryKey("PK_AppShiftDays", x => x.Id);
                    // Deleting a shift deletes all of its days.
                    table.ForeignKey(
                        name: "FK_AppShiftDays_AppShifts_ShiftId",
                        column: x => x.ShiftId,
                        principalTable: "AppShifts",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A join table between shift groups and shifts with its own Id as key. No unique index
            // on the pair, so the same shift can be linked to a group twice.
            migrationBuilder.CreateTable(
                name: "AppShiftGroupShifts",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    ShiftGroupId = table.Column<int>(type: "INTEGER", nullable: false),
                    ShiftId = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Both referenced tables are created earlier in Up.
                    table.PrimaryKey("PK_AppShiftGroupShifts", x => x.Id);
                    // Deleting a group removes its links but keeps the shifts.
                    table.ForeignKey(
                        name: "FK_AppShiftGroupShifts_AppShiftGroups_ShiftGroupId",
                        column: x => x.ShiftGroupId,
                        principalTable: "AppShiftGroups",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // Deleting a shift removes its links from every group.
                    table.ForeignKey(
                        name: "FK_AppShiftGroupShifts_AppShifts_ShiftId",
                        column: x => x.ShiftId,
                        principalTable: "AppShifts",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Holds one employee's book of personal and employment details. Apart from Id and
            // EmployeeId every column is nullable, so a book can be created empty and filled in
            // later. Dates are TEXT; the Is* flags are nullable 0/1 integers, so they distinguish
            // unset from false.
            migrationBuilder.CreateTable(
                name: "AppEmployeeBooks",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Oib = table.Column<string>(type: "TEXT", nullable: true),
                    Sex = table.Column<int>(type: "INTEGER", nullable: true),
                    BirthDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BirthCityMunicipality = table.Column<string>(type: "TEXT", nullable: true),
                    Nationality = table.Column<string>(type: "TEXT", nullable: true),
                    WorkPermitDuration = table.Column<string>(type: "TEXT", nullable: true),
                    StreetAddress = table.Column<string>(type: "TEXT", nullable: true),
                    CityMunicipalityAddress = table.Column<string>(type: "TEXT", nullable: true),
                    CountryAddress = table.Column<string>(type: "TEXT", nullable: true),
                    Profession = table.Column<string>(type: "TEXT", nullable: true),
                    SchoolEducation = table.Column<string>(type: "TEXT", nullable: true),
                    OtherFormsOfTraining = table.Column<string>(type: "TEXT", nullable: true),
                    ConclusionOfEmploymentContractDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    StartOfWorkDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EmployeeJobName = table.Column<string>(type: "TEXT", nullable: true),
                    IsContractForIndefinitePeriod = table.Column<bool>(type: "INTEGER", nullable: true),
                    SpecifiedContractEndDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ProbationTime = table.Column<string>(type: "TEXT", nullable: true),
                    CheckResult = table.Column<string>(type: "TEXT", nullable: true),
                    DurationOfInternship = table.Column<string>(type: "TEXT", nullable: true),
                    TimeAndResultOfExams = table.Column<string>(type: "TEXT", nullable: true),
                    DurationOfWorkAbroad = table.Column<string>(type: "TEXT", nullable: true),
                    CountryAndPlaceOfWorkAbroad = table.Column<string>(type: "TEXT", nullable: true),
                    IsJobsWithIncreasedDurationOfService = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsAccountingLengthOfService = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsJobsWithWorkAbilityDetermination = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsRegularDeterminationOfWorkAbility = table.Column<bool>(type: "INTEGER", nullable: true),
                    MainPlaceOfWork = table.Column<string>(type: "TEXT", nullable: true),
                    IsPerformingWorkInDifferentPlaces = table.Column<bool>(type: "INTEGER", nullable: true),
                    WeeklyWorkingTime = table.Column<string>(type: "TEXT", nullable: true),
                    PrescripedShortenedWorkingHours = table.Column<string>(type: "TEXT", nullable: true),
                    LengthOfServiceToBeginningOfWork = table.Column<string>(type: "TEXT", nullable: true),
                    RestingTimeOfWorkingRelationshipFromTo = table.Column<string>(type: "TEXT", nullable: true),
                    EmploymentTerminationDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EmploymentTerminationReason = table.Column<string>(type: "TEXT", nullable: true),
                    IsContractedBanOfCompetition = table.Column<bool>(type: "INTEGER", nullable: true),
                    ContractedBanOfCompetitionLength = table.Column<string>(type: "TEXT", nullable: true),
                    PayingConditionsForExtendedRetirement = table.Column<string>(type: "TEXT", nullable: true),
                    ContributionPaymentTime = table.Column<string>(type: "TEXT", nullable: true),
                    IsPregnancy = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsMotherhoodOrFatherhood = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsSingleParent = table.Column<bool>(type: "INTEGER", nullable: true),
                    IsAdoptiveParent = table.Column<bool>(type: "INTEGER", nullable: true),
                    ProfessionalIllnes = table.Column<string>(type: "TEXT", nullable: true),
                    InjuryAtWork = table.Column<string>(type: "TEXT", nullable: true),
                    ProfessionalIncapacityToWork = table.Column<string>(type: "TEXT", nullable: true),
                    ImmediateDangerOfDisability = table.Column<string>(type: "TEXT", nullable: true),
                    IsDisability = table.Column<bool>(type: "INTEGER", nullable: true),
                    MaintenanceObligations = table.Column<string>(type: "TEXT", nullable: true),
                    InformationAboutAnotherEmployer = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Created after AppEmployees. Combined with the unique index on EmployeeId
                    // below, each employee has at most one book.
                    table.PrimaryKey("PK_AppEmployeeBooks", x => x.Id);
                    // Deleting an employee deletes the book too.
                    table.ForeignKey(
                        name: "FK_AppEmployeeBooks_AppEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "AppEmployees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Face templates are stored as TEXT with the algorithm version and a required integer
            // DeviceModel. Number is not unique, per employee or overall.
            migrationBuilder.CreateTable(
                name: "AppFaces",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Template = table.Column<string>(type: "TEXT", nullable: true),
                    AlgorithmVersion = table.Column<string>(type: "TEXT", nullable: true),
                    DeviceModel = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Created after AppEmployees, which it references.
                    table.PrimaryKey("PK_AppFaces", x => x.Id);
                    // Deleting an employee deletes all of that employee's face templates.
                    table.ForeignKey(
                        name: "FK_AppFaces_AppEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "AppEmployees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Same column layout as AppFaces, but holding fingerprint templates, each tied to one
            // employee.
            migrationBuilder.CreateTable(
                name: "AppFingerprints",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    Number = table.Column<int>(type: "INTEGER", nullable: false),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    Template = table.Column<string>(type: "TEXT", nullable: true),
                    AlgorithmVersion = table.Column<string>(type: "TEXT", nullable: true),
                    DeviceModel = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Created after AppEmployees, which it references.
                    table.PrimaryKey("PK_AppFingerprints", x => x.Id);
                    // Deleting an employee deletes all of that employee's fingerprint templates.
                    table.ForeignKey(
                        name: "FK_AppFingerprints_AppEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "AppEmployees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Records are attendance entries. DeviceId is nullable, so a record need not come from
            // a device, and IsManual is a separate required flag. The audit columns and
            // IsDeleted/DeletionTime/DeleterUserId are plain columns with no foreign keys. A row
            // with IsDeleted set stays in the table, while the cascades below remove rows
            // outright.
            migrationBuilder.CreateTable(
                name: "AppRecords",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    DeviceId = table.Column<int>(type: "INTEGER", nullable: true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    AttendanceStatusId = table.Column<int>(type: "INTEGER", nullable: false),
                    SignInMethod = table.Column<int>(type: "INTEGER", nullable: true),
                    IsManual = table.Column<bool>(type: "INTEGER", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatorUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModifierUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    DeletionTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    DeleterUserId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Created after AppAttendanceStatuses, AppDevices and AppEmployees, which its
                    // keys reference.
                    table.PrimaryKey("PK_AppRecords", x => x.Id);
                    // Deleting an attendance status deletes its records, provided no AppEvents row
                    // blocks that delete through its Restrict keys.
                    table.ForeignKey(
                        name: "FK_AppRecords_AppAttendanceStatuses_AttendanceStatusId",
                        column: x => x.AttendanceStatusId,
                        principalTable: "AppAttendanceStatuses",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete is given, so EF Core uses ReferentialAction.NoAction. While
                    // foreign keys are enforced, deleting a device that records still reference
                    // fails instead of clearing or removing them.
                    table.ForeignKey(
                        name: "FK_AppRecords_AppDevices_DeviceId",
                        column: x => x.DeviceId,
                        principalTable: "AppDevices",
                        principalColumn: "Id");
                    // Deleting an employee hard-deletes all of that employee's records, whatever
                    // their IsDeleted value.
                    table.ForeignKey(
                        name: "FK_AppRecords_AppEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "AppEmployees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // One report row per employee and Date, although no unique index enforces that pair.
            // Every time-category column is a required long, so each insert must give a value for
            // all of them, zero included. HolidayId is nullable, linking a day to a holiday only
            // when one applies. The audit columns have no foreign keys.
            migrationBuilder.CreateTable(
                name: "AppWorkingTimeReports",
                columns: table => new
                {
                    Id = table.Column<int>(type: "INTEGER", nullable: false)
                        .Annotation("Sqlite:Autoincrement", true),
                    EmployeeId = table.Column<int>(type: "INTEGER", nullable: false),
                    HolidayId = table.Column<int>(type: "INTEGER", nullable: true),
                    Date = table.Column<DateTime>(type: "TEXT", nullable: false),
                    StartOfWork = table.Column<DateTime>(type: "TEXT", nullable: true),
                    EndOfWork = table.Column<DateTime>(type: "TEXT", nullable: true),
                    HoursOfOutagesWithoutLaborersGuilt = table.Column<long>(type: "INTEGER", nullable: false),
                    TotalDailyWorkingTime = table.Column<long>(type: "INTEGER", nullable: false),
                    FieldWork = table.Column<long>(type: "INTEGER", nullable: false),
                    HoursOfStandby = table.Column<long>(type: "INTEGER", nullable: false),
                    DailyRest = table.Column<long>(type: "INTEGER", nullable: false),
                    WeekVacation = table.Column<long>(type: "INTEGER", nullable: false),
                    Vacation = table.Column<long>(type: "INTEGER", nullable: false),
                    PaidNonWorkingDaysAndHolidays = table.Column<long>(type: "INTEGER", nullable: false),
                    SickLeave = table.Column<long>(type: "INTEGER", nullable: false),
                    ComplicationsInPregnancy = table.Column<long>(type: "INTEGER", nullable: false),
                    MaternityLeave = table.Column<long>(type: "INTEGER", nullable: false),
                    ParentalLeave = table.Column<long>(type: "INTEGER", nullable: false),
                    PauseOfEmployment = table.Column<long>(type: "INTEGER", nullable: false),
                    UseOfOtherRightsInAccordanceWithOtherRegulations = table.Column<long>(type: "INTEGER", nullable: false),
                    HoursOfPaidLeave = table.Column<long>(type: "INTEGER", nullable: false),
                    HoursOfUnpaidLeave = table.Column<long>(type: "INTEGER", nullable: false),
                    AbsenceAtTheRequestOfTheWorker = table.Column<long>(type: "INTEGER", nullable: false),
                    AbsenceFromWorkWithoutAuthorization = table.Column<long>(type: "INTEGER", nullable: false),
                    HoursSpentInStrike = table.Column<long>(type: "INTEGER", nullable: false),
                    HoursOffOfWork = table.Column<long>(type: "INTEGER", nullable: false),
                    NightWork = table.Column<long>(type: "INTEGER", nullable: false),
                    NightWorkOnHolidayAndOnADayOf = table.Column<long>(type: "INTEGER", nullable: false),
                    OvertimeNightWork = table.Column<long>(type: "INTEGER", nullable: false),
                    DailyWork = table.Column<long>(type: "INTEGER", nullable: false),
                    DailyWorkOnHolidayAndOnADayOf = table.Column<long>(type: "INTEGER", nullable: false),
                    OvertimeDailyWork = table.Column<long>(type: "INTEGER", nullable: false),
                    CreationTime = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CreatorUserId = table.Column<long>(type: "INTEGER", nullable: true),
                    LastModificationTime = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastModifierUserId = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // Created last in Up because it references both AppEmployees and AppHolidays.
                    table.PrimaryKey("PK_AppWorkingTimeReports", x => x.Id);
                    // Deleting an employee deletes all of that employee's reports.
                    table.ForeignKey(
                        name: "FK_AppWorkingTimeReports_AppEmployees_EmployeeId",
                        column: x => x.EmployeeId,
                        principalTable: "AppEmployees",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // No onDelete here either, so a holiday named by any report cannot be deleted
                    // while that reference remains.
                    table.ForeignKey(
                        name: "FK_AppWorkingTimeReports_AppHolidays_HolidayId",
                        column: x => x.HolidayId,
                        principalTable: "AppHolidays",
                        principalColumn: "Id");
                });

            // From here on Up adds one index per foreign key column. Lookups and cascade checks by
            // parent Id then avoid a full scan of the child table. All of them are non-unique
            // except the one on AppEmployeeBooks.EmployeeId.
            migrationBuilder.CreateIndex(
                name: "IX_AppDeviceAttendanceStatuses_AttendanceStatusId",
                table: "AppDeviceAttendanceStatuses",
                column: "AttendanceStatusId");

            // Supports the device cascade and queries for a device's status mappings.
            migrationBuilder.CreateIndex(
                name: "IX_AppDeviceAttendanceStatuses_DeviceId",
                table: "AppDeviceAttendanceStatuses",
                column: "DeviceId");

            // Supports the cascade from AppDeviceModelAttendanceStatuses.
            migrationBuilder.CreateIndex(
                name: "IX_AppDeviceAttendanceStatuses_DeviceModelAttendanceStatusId",
                table: "AppDeviceAttendanceStatuses",
                column: "DeviceModelAttendanceStatusId");

            // Non-unique, so the index does not limit a device to a single information row.
            migrationBuilder.CreateIndex(
                name: "IX_AppDeviceInformations_DeviceId",
                table: "AppDeviceInformations",
                column: "DeviceId");

            // unique: true turns the employee-to-book link into one-to-one: inserting a second
            // book for the same EmployeeId fails.
            migrationBuilder.CreateIndex(
                name: "IX_AppEmployeeBooks_EmployeeId",
                table: "AppEmployeeBooks",
                column: "EmployeeId",
                unique: true);

            // Speeds the SET NULL update run when a company is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppEmployees_CompanyId",
                table: "AppEmployees",
                column: "CompanyId");

            // Speeds the SET NULL update run when a department is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppEmployees_DepartmentId",
                table: "AppEmployees",
                column: "DepartmentId");

            // Speeds the SET NULL update run when a shift group is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppEmployees_ShiftGroupId",
                table: "AppEmployees",
                column: "ShiftGroupId");

            // Speeds the SET NULL update run when a shift is deleted.
            migrationBuilder.CreateIndex(
                name: "IX_AppEmployees_ShiftId",
                table: "AppEmployees",
                column: "ShiftId");

            // Lets the Restrict check on beginning statuses find referencing events without
            // scanning AppEvents.
            migrationBuilder.CreateIndex(
                name: "IX_AppEvents_BeginningAttendanceStatusId",
                table: "AppEvents",
                column: "BeginningAttendanceStatusId");

            // Same for the ending-status Restrict check.
            migrationBuilder.CreateIndex(
                name: "IX_AppEvents_EndingAttendanceStatusId",
                table: "AppEvents",
                column: "EndingAttendanceStatusId");

            // Speeds loading and cascade-deleting an employee's face templates.
            migrationBuilder.CreateIndex(
                name: "IX_AppFaces_EmployeeId",
                table: "AppFaces",
                column: "EmployeeId");

            // Speeds loading and cascade-deleting an employee's fingerprint templates.
            migrationBuilder.CreateIndex(
                name: "IX_AppFingerprints_EmployeeId",
                table: "AppFingerprints",
                column: "EmployeeId");

            // Supports the attendance-status cascade on records.
            migrationBuilder.CreateIndex(
                name: "IX_AppRecords_AttendanceStatusId",
                table: "AppRecords",
                column: "AttendanceStatusId");

            // Supports the check that blocks deleting a device with records.
            migrationBuilder.CreateIndex(
                name: "IX_AppRecords_DeviceId",
                table: "AppRecords",
                column: "DeviceId");

            // Supports per-employee record queries and the employee cascade.
            migrationBuilder.CreateIndex(
                name: "IX_AppRecords_EmployeeId",
                table: "AppRecords",
                column: "EmployeeId");

            // Supports loading a shift's days and the shift cascade.
            migrationBuilder.CreateIndex(
                name: "IX_AppShiftDays_ShiftId",
                table: "AppShiftDays",
                column: "ShiftId");

            // Supports the cascade from shift groups.
            migrationBuilder.CreateIndex(
                name: "IX_AppShiftGroupShifts_ShiftGroupId",
                table: "AppShiftGroupShifts",
                column: "ShiftGroupId");

            // Supports the cascade from shifts.
            migrationBuilder.CreateIndex(
                name: "IX_AppShiftGroupShifts_ShiftId",
                table: "AppShiftGroupShifts",
                column: "ShiftId");

            // Supports the department cascade on user/role/department rows.
            migrationBuilder.CreateIndex(
                name: "IX_AppUserRoleDepartments_DepartmentId",
                table: "AppUserRoleDepartments",
                column: "DepartmentId");

            // Supports the role cascade.
            migrationBuilder.CreateIndex(
                name: "IX_AppUserRoleDepartments_RoleId",
                table: "AppUserRoleDepartments",
                column: "RoleId");

            // Supports the user cascade and per-user lookups.
            migrationBuilder.CreateIndex(
                name: "IX_AppUserRoleDepartments_UserId",
                table: "AppUserRoleDepartments",
                column: "UserId");

            // Supports per-employee report queries and the employee cascade.
            migrationBuilder.CreateIndex(
                name: "IX_AppWorkingTimeReports_EmployeeId",
                table: "AppWorkingTimeReports",
                column: "EmployeeId");

            // Supports the check that blocks deleting a holiday that reports still reference.
            migrationBuilder.CreateIndex(
                name: "IX_AppWorkingTimeReports_HolidayId",
                table: "AppWorkingTimeReports",
                column: "HolidayId");
        }

        /// <summary>
        /// Undoes Up by dropping the twenty tables, dependents first. No index is dropped on its
        /// own, because dropping a table removes its indexes. AbpRoles and AbpUsers are left
        /// untouched.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The first eleven drops remove tables that hold foreign keys, so no table dropped
            // later is still referenced.
            migrationBuilder.DropTable(
                name: "AppDeviceAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppDeviceInformations");

            // Dropped before AppEmployees, which it references.
            migrationBuilder.DropTable(
                name: "AppEmployeeBooks");

            // Dropped before AppAttendanceStatuses, whose deletes its Restrict keys would
            // otherwise block.
            migrationBuilder.DropTable(
                name: "AppEvents");

            migrationBuilder.DropTable(
                name: "AppFaces");

            migrationBuilder.DropTable(
                name: "AppFingerprints");

            // Records go before devices, employees and attendance statuses, all of which they
            // reference.
            migrationBuilder.DropTable(
                name: "AppRecords");

            migrationBuilder.DropTable(
                name: "AppShiftDays");

            migrationBuilder.DropTable(
                name: "AppShiftGroupShifts");

            migrationBuilder.DropTable(
                name: "AppUserRoleDepartments");

            // Last of the referencing tables; after this point only tables with no outgoing keys,
            // plus AppEmployees, remain.
            migrationBuilder.DropTable(
                name: "AppWorkingTimeReports");

            // From here the principal tables are dropped.
            migrationBuilder.DropTable(
                name: "AppDeviceModelAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppDevices");

            // AppEmployees still has keys to companies, departments, shifts and shift groups, so
            // it is dropped before any of those four.
            migrationBuilder.DropTable(
                name: "AppEmployees");

            migrationBuilder.DropTable(
                name: "AppHolidays");

            migrationBuilder.DropTable(
                name: "AppCompanies");

            migrationBuilder.DropTable(
                name: "AppDepartments");

            migrationBuilder.DropTable(
                name: "AppShiftGroups");

            // Dropped last, after AppEmployees, AppShiftDays and AppShiftGroupShifts, the tables
            // that referenced it.
            migrationBuilder.DropTable(
                name: "AppShifts");
        }
    }
}
