/*
 * EF Core migration that adds a required boolean OnlyActiveMissionSynchronization column to the
 * SynchronizationMasterClients and SynchronizationClient tables, and removes both on rollback.
 * Rolling back restores the earlier schema but loses the stored values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System.Text.Json;


#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250710085308_SyncClients_OnlyActiveMissionSynchronization")]
    public partial class SyncClients_OnlyActiveMissionSynchronization : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The false default fills this column for rows already in the table, which a
            // non-nullable column needs when it is added to existing data.
            migrationBuilder.AddColumn<bool>(
                name: "OnlyActiveMissionSynchronization",
                table: "SynchronizationMasterClients",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Same column and default on the second table; neither addition depends on the other.
            migrationBuilder.AddColumn<bool>(
                name: "OnlyActiveMissionSynchronization",
                table: "SynchronizationClient",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop undoes one AddColumn from Up.
            migrationBuilder.DropColumn(
                name: "OnlyActiveMissionSynchronization",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "OnlyActiveMissionSynchronization",
                table: "SynchronizationClient");
        }
    }
}
