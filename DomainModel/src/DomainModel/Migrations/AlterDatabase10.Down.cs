/*
 * Rolls the schema back when EF Core reverts this migration, running the builder calls in the
 * order written. It drops AppSettings, restores an external key on MissionResource and a message
 * link on attachments, and swaps the numbering columns on SimulationMessage and SimulationEvent.
 * It ends by reshaping SimulationTimer and then dropping it.
 */
using System;
using DomainModel.Migrations;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase10 : Migration
    {
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "AppSettings");

            // Must run before the index below, which names this column; existing rows receive
            // null.
            migrationBuilder.AddColumn<string>(
                name: "ExternalId",
                table: "MissionResource",
                type: "nvarchar(450)",
                nullable: true);

            // The filter limits uniqueness to live rows that have a value, so a null ExternalId
            // never collides, and two rows for the same mission may share an ExternalId only when
            // one of them has DeleteDate set.
            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_ExternalId_MissionId",
                table: "MissionResource",
                columns: new[] { "ExternalId", "MissionId" },
                unique: true,
                filter: "DeleteDate IS NULL and ExternalId IS NOT NULL");

            // The foreign key is removed before the index on its column is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_OrganogramAreaHistory_OrganogramArea_OrganogramAreaId",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramAreaHistory_OrganogramAreaId",
                table: "OrganogramAreaHistory");

            // Nullable, so rows already present get null; dropping Grade and LevelOfSentMessage
            // next discards their stored values.
            migrationBuilder.AddColumn<string>(
                name: "Number",
                table: "SimulationMessage",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.DropColumn(
                name: "Grade",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "LevelOfSentMessage",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "GlobalNumber",
                table: "SimulationEvent");

            migrationBuilder.RenameColumn(
                name: "LocalNumber",
                table: "SimulationEvent",
                newName: "Number");

            // Nullable, so existing attachments satisfy the foreign key added below; with
            // Restrict, deleting a message that attachments still reference fails.
            migrationBuilder.AddColumn<Guid>(
                name: "SimulationMessageId",
                table: "MessageAttachment",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_MessageAttachment_SimulationMessageId",
                table: "MessageAttachment",
                column: "SimulationMessageId");

            migrationBuilder.AddForeignKey(
                name: "FK_MessageAttachment_SimulationMessage_SimulationMessageId",
                table: "MessageAttachment",
                column: "SimulationMessageId",
                principalTable: "SimulationMessage",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.DropColumn(
                name: "IsStarted",
                table: "SimulationTimer");

            migrationBuilder.RenameColumn(
                name: "ElapsedTimeTicks",
                table: "SimulationTimer",
                newName: "ElapsedTimeMilliseconds");

            // A non-null column on a filled table needs a default, so each existing row gets 0.
            migrationBuilder.AddColumn<int>(
                name: "State",
                table: "SimulationTimer",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Removes the whole table, including the columns changed just above.
            migrationBuilder.DropTable(
                name: "SimulationTimer");
        }
    }
}
