/*
 * Entity Framework Core migration bound to DataEntitiesContext that adds a MissionId column of SQL
 * type uniqueidentifier to six tables: the sender and receiver tables of the Simulation, Planned
 * and plain Message groups. Up adds each column, and Down drops the same six, so applying and then
 * reverting returns those tables to their earlier shape.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241029151253_EfAdded_MessageMissionReceiver")]
    public partial class EfAdded_MessageMissionReceiver : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, existing rows simply get NULL, so no default value
            // or backfill step is needed. No foreign key or index is created, so the database does
            // not check the value against any other table.
            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "SimulationMessageSender",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "SimulationMessageReceiver",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "PlannedMessageSender",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "PlannedMessageReceiver",
                type: "uniqueidentifier",
                nullable: true);

            // The unprefixed sender and receiver tables get the same nullable column as the
            // Simulation and Planned ones.
            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "MessageSender",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "MissionId",
                table: "MessageReceiver",
                type: "uniqueidentifier",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards whatever MissionId values were stored, so rolling back
            // loses that data even if Up is applied again.
            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "MessageSender");

            // Down ends by removing the column from the last of the six tables that Up changed.
            migrationBuilder.DropColumn(
                name: "MissionId",
                table: "MessageReceiver");
        }
    }
}
