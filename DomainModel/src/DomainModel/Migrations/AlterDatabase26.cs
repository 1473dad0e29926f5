/*
 * Adds an optional link from each SimulationMessage to a Role, with an index and a foreign key,
 * and narrows the unique rule on Victim so that rows with a DeleteDate no longer block a MissionId
 * and ExternalId pair. Down undoes both changes in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DomainModel;
namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221130135603_AlterDatabase26")]
    public partial class AlterDatabase26 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing messages receive null and need no role.
            migrationBuilder.AddColumn<Guid>(
                name: "ResponsibleRoleId",
                table: "SimulationMessage",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_ResponsibleRoleId",
                table: "SimulationMessage",
                column: "ResponsibleRoleId");

            // Restrict makes deleting a Role fail while any message still refers to it.
            migrationBuilder.AddForeignKey(
                name: "FK_SimulationMessage_Role_ResponsibleRoleId",
                table: "SimulationMessage",
                column: "ResponsibleRoleId",
                principalTable: "Role",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            // The index is dropped and recreated under the same name because its filter changes.
            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId_ExternalId",
                table: "Victim");

            // Example: two Victims in one mission both with ExternalId "A" are allowed if one has
            // a DeleteDate set; empty ExternalIds never conflict.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId_ExternalId",
                table: "Victim",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "ExternalId != '' AND DeleteDate IS NULL");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId_ExternalId",
                table: "Victim");

            // Creating this unique index fails if a deleted and a live Victim share a MissionId
            // and ExternalId.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId_ExternalId",
                table: "Victim",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "ExternalId != ''");

            // The key goes before its index and column, since it depends on the column.
            migrationBuilder.DropForeignKey(
                name: "FK_SimulationMessage_Role_ResponsibleRoleId",
                table: "SimulationMessage");

            migrationBuilder.DropIndex(
                name: "IX_SimulationMessage_ResponsibleRoleId",
                table: "SimulationMessage");

            // Any stored role links are lost here.
            migrationBuilder.DropColumn(
                name: "ResponsibleRoleId",
                table: "SimulationMessage");
        }
    }
}
