/*
 * Adds a nullable GUID column, LastPublishedMissionEventId, to the SynchronizationMasterClients
 * table when the migration is applied, and drops it again when the migration is reverted.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20240226145042_MissionSync")]
    public partial class MissionSync : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable and has no default, existing rows get NULL instead of
            // needing a value.
            migrationBuilder.AddColumn<Guid>(
                name: "LastPublishedMissionEventId",
                table: "SynchronizationMasterClients",
                type: "uniqueidentifier",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any event IDs stored in it, and reapplying Up restores
            // the column empty.
            migrationBuilder.DropColumn(
                name: "LastPublishedMissionEventId",
                table: "SynchronizationMasterClients");
        }
    }
}
