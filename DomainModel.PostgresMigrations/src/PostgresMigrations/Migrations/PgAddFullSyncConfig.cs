/*
 * Entity Framework Core migration that adds a required boolean FullSynchronization column to
 * public.SynchronizationClient and drops it on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20260618101616_PgAddFullSyncConfig")]
public partial class PgAddFullSyncConfig : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // The false default fills existing rows, so a non-null column can be added to a table that
        // already has data.
        migrationBuilder.AddColumn<bool>(
            name: "FullSynchronization",
            schema: "public",
            table: "SynchronizationClient",
            type: "boolean",
            nullable: false,
            defaultValue: false);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column loses its stored values, so reapplying Up resets every row to false.
        migrationBuilder.DropColumn(
            name: "FullSynchronization",
            schema: "public",
            table: "SynchronizationClient");
    }
}
