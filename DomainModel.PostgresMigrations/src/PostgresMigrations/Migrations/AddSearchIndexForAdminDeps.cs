/*
 * Adds a PostgreSQL partial covering index on the Resource table's creator department station
 * column through raw SQL, and removes it again on rollback.
 */
using DomainModel.PostgresMigrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using System.Text.Json;


#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260630140542_AddSearchIndexForAdminDeps")]
    public partial class AddSearchIndexForAdminDeps : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Rows with a null key are left out, so queries need a condition implying non-null,
            // such as equality, for the planner to use it. The INCLUDE columns allow index-only
            // scans.
            migrationBuilder.Sql(@"
            CREATE INDEX ""IX_Resource_CreatorDept""
            ON public.""Resource"" (""Creator_CreatorDepartmentStationId"")
            INCLUDE (""Id"", ""DeleteDate"", ""IsSingleMissionResource"", ""IsGroupingResource"")
            WHERE ""Creator_CreatorDepartmentStationId"" IS NOT NULL;
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // IF EXISTS lets rollback succeed when the index is already gone. The name must match
            // the one created in Up.
            migrationBuilder.Sql(@"DROP INDEX IF EXISTS public.""IX_Resource_CreatorDept"";");
        }
    }
}
