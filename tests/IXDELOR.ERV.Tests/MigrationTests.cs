/*
 * Builds a SQLite database in a temporary file from the context's migrations, then rolls back to
 * the initial migration. It then lists the tables from sqlite_master and checks that every table
 * prefixed App is gone while the Abp framework tables remain. The file is deleted afterwards
 * whether the test passes or fails.
 */
using System;
using System.IO;
using System.Linq;
using IXDELOR.ERV.EntityFrameworkCore;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Xunit;

namespace IXDELOR.ERV.Tests
{
    public class MigrationTests
    {
        [Fact]
        public void Reverting_to_the_initial_migration_drops_every_App_table_and_keeps_the_framework_tables()
        {
            // A GUID in the file name gives each run its own database, so tables left by an
            // earlier run cannot satisfy the checks.
            var file = Path.Combine(Path.GetTempPath(), $"erv-migrations-{Guid.NewGuid():N}.db");
            var options = new DbContextOptionsBuilder<ERVDbContext>().UseSqlite($"Data Source={file}").Options;

            try
            {
                using var context = new ERVDbContext(options);

                context.Database.Migrate();
                Assert.Contains("AppShiftGroupShifts", Tables(context));

                // Migrating through IMigrator to a named earlier migration runs the Down steps of
                // every migration applied after it.
                context.GetService<IMigrator>().Migrate("Initial_Migrations");
                var tables = Tables(context);

                Assert.DoesNotContain(tables, t => t.StartsWith("App"));
                Assert.Contains("AbpUsers", tables);
                Assert.Contains("AbpTenantFeatures", tables);
                Assert.Contains("AbpAuditLogs", tables);
            }
            finally
            {
                // Pooled SQLite connections can keep the file open, so the pools are cleared
                // before the delete.
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        private static string[] Tables(ERVDbContext context)
        {
            // The column is aliased Value because SqlQueryRaw of a scalar type reads its result
            // from a column of that name.
            return context.Database
                .SqlQueryRaw<string>("SELECT name AS Value FROM sqlite_master WHERE type = 'table'")
                .ToArray();
        }
    }
}
