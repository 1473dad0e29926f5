/*
 * An EF Core migration that links SimulationMessage rows to MessageSubType through a new nullable
 * foreign key column. It also makes MessageType.Priority required, adds a nullable RIC text column
 * to Mission, and adds an integer OrganogramTemplateRights column to Role. Up fills in data before
 * it tightens constraints, and Down undoes the schema steps in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230322133534_AlterDatabase35")]
    public partial class AlterDatabase35 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<Guid>(
                name: "MessageSubTypeId",
                table: "SimulationMessage",
                type: "uniqueidentifier",
                nullable: true);

            // The index is created before the foreign key, so lookups and joins on
            // MessageSubTypeId are indexed.
            migrationBuilder.CreateIndex(
                name: "IX_SimulationMessage_MessageSubTypeId",
                table: "SimulationMessage",
                column: "MessageSubTypeId");

            migrationBuilder.AddForeignKey(
                name: "FK_SimulationMessage_MessageSubType_MessageSubTypeId",
                table: "SimulationMessage",
                column: "MessageSubTypeId",
                principalTable: "MessageSubType",
                principalColumn: "Id");

			// Existing null priorities must be filled before the column turns non-nullable, or the
			// AlterColumn below fails on those rows. The interpolated {2} becomes the text 2 in
			// the SQL.
			migrationBuilder.Sql($"UPDATE MessageType SET Priority = {2} WHERE Priority is null");

            migrationBuilder.AlterColumn<int>(
                name: "Priority",
                table: "MessageType",
                type: "int",
                nullable: false,
                defaultValue: 2,
                oldClrType: typeof(int),
                oldType: "int",
                oldNullable: true);

            migrationBuilder.AddColumn<string>(
                name: "RIC",
                table: "Mission",
                type: "nvarchar(max)",
                nullable: true);

            // Existing roles receive the default 0 when the column is added.
            migrationBuilder.AddColumn<int>(
                name: "OrganogramTemplateRights",
                table: "Role",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This runs after the column exists, and only rows whose Name is exactly S3 get 7; all
            // others keep 0.
            migrationBuilder.Sql($"UPDATE [Role] SET OrganogramTemplateRights = 7 WHERE Name = 'S3'");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "OrganogramTemplateRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "RIC",
                table: "Mission");

            // Rows keep the value 2 written by Up, because nullability is relaxed without clearing
            // any data.
            migrationBuilder.AlterColumn<int>(
                name: "Priority",
                table: "MessageType",
                type: "int",
                nullable: true,
                oldClrType: typeof(int),
                oldType: "int");

            // The constraint and index go before the column, since a column still referenced by
            // them cannot be dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_SimulationMessage_MessageSubType_MessageSubTypeId",
                table: "SimulationMessage");

            migrationBuilder.DropIndex(
                name: "IX_SimulationMessage_MessageSubTypeId",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "MessageSubTypeId",
                table: "SimulationMessage");
        }
    }
}
