/*
 * An Entity Framework Core migration for DataEntitiesContext: its upgrade step makes no schema
 * change, while its rollback removes two synchronization tables and columns from synchronization,
 * configuration and document archive tables. Each drop in the rollback discards the values stored
 * there, so reverting loses that data.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260127130944_UpdateSync")]
    public partial class UpdateSync : Migration
    {
        /// <summary>
        /// Left empty, so applying this migration only records its id in the migrations history
        /// table and the schema stays as it was.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }


        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a table deletes all its rows, and reapplying Up afterwards does not
            // recreate it.
            migrationBuilder.DropTable(
                name: "SynchronizationNodeLoads");

            migrationBuilder.DropTable(
                name: "SynchronizationSystemAssignments");

            // A column named Headers is also dropped from the client event and sent-document event
            // tables further down.
            migrationBuilder.DropColumn(
                name: "Headers",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "DepartmentChangeLog",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "NeedUpdate",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "ResponsibleNode",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "State",
                table: "SynchronizationMasterClients");

            // These four columns hold management login details, so after rollback the stored hash
            // and salt are gone with them.
            migrationBuilder.DropColumn(
                name: "ManagementPasswordHash",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementPasswordSalt",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementUrl",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementUsername",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "Headers",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "ClientState",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "Headers",
                table: "SentDocumentArchiveSynchronizationEvent");

            // Clients and ClientsKey are dropped together, removing both values from every queued
            // row.
            migrationBuilder.DropColumn(
                name: "Clients",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "ClientsKey",
                table: "DocumentArchiveProcessingQueue");
        }
    }
}
