using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using IXDELOR.ERV.EntityFrameworkCore;

namespace IXDELOR.ERV.Migrations
{
    public partial class Inital_App_Tables_Migration : Migration
    {
        /// <summary>
        /// Reverses the initial schema by dropping every table it created, leaving the database
        /// without these App tables. Any data they hold is lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Order matters on databases that enforce foreign keys: a table that other tables may
            // reference is dropped only after those tables. New tables should follow the same
            // rule.
            migrationBuilder.DropTable(
                name: "AppDeviceAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppDeviceInformations");

            migrationBuilder.DropTable(
                name: "AppEmployeeBooks");

            migrationBuilder.DropTable(
                name: "AppEvents");

            migrationBuilder.DropTable(
                name: "AppFaces");

            migrationBuilder.DropTable(
                name: "AppFingerprints");

            migrationBuilder.DropTable(
                name: "AppRecords");

            migrationBuilder.DropTable(
                name: "AppShiftDays");

            migrationBuilder.DropTable(
                name: "AppUserRoleDepartments");

            migrationBuilder.DropTable(
                name: "AppWorkingTimeReports");

            // The tables from here down are dropped only after the tables listed above them.
            migrationBuilder.DropTable(
                name: "AppDeviceModelAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppAttendanceStatuses");

            migrationBuilder.DropTable(
                name: "AppDevices");

            migrationBuilder.DropTable(
                name: "AppEmployees");

            migrationBuilder.DropTable(
                name: "AppHolidays");

            migrationBuilder.DropTable(
                name: "AppCompanies");

            migrationBuilder.DropTable(
                name: "AppDepartments");

            migrationBuilder.DropTable(
                name: "AppShifts");
        }
    }
}
