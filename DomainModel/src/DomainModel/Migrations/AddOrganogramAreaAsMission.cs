/*
 * Optionally links each OrganogramArea row to one Mission; Up adds the column, unique index and
 * foreign key, and Down removes them in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <summary>
    /// Adds MissionAsOrganogramAreaId column to OrganogramArea table for Mission-OrganogramArea bijection.
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260204073621_AddOrganogramAreaAsMission")]
    public partial class AddOrganogramAreaAsMission : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows need no value and stay unlinked after upgrading.
            migrationBuilder.AddColumn<Guid>(
                name: "MissionAsOrganogramAreaId",
                table: "OrganogramArea",
                type: "uniqueidentifier",
                nullable: true);

            // The filter limits uniqueness to non-null values, so many areas may lack a Mission
            // but no two can reference the same one.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionAsOrganogramAreaId",
                table: "OrganogramArea",
                column: "MissionAsOrganogramAreaId",
                unique: true,
                filter: "[MissionAsOrganogramAreaId] IS NOT NULL");

            // Cascade means deleting a Mission also deletes the OrganogramArea row referencing it.
            migrationBuilder.AddForeignKey(
                name: "FK_OrganogramArea_Mission_MissionAsOrganogramAreaId",
                table: "OrganogramArea",
                column: "MissionAsOrganogramAreaId",
                principalTable: "Mission",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key is dropped first because it depends on the column removed below.
            migrationBuilder.DropForeignKey(
                name: "FK_OrganogramArea_Mission_MissionAsOrganogramAreaId",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionAsOrganogramAreaId",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "MissionAsOrganogramAreaId",
                table: "OrganogramArea");
        }
    }
}
