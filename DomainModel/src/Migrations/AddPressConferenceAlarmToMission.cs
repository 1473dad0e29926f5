/*
 * Adds two nullable columns to the Mission table, a datetime2 date and an nvarchar(max) location.
 * Down drops both again, so rolling back restores the earlier schema.
 */
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241002090442_AddPressConferenceAlarmToMission")]
    public partial class AddPressConferenceAlarmToMission : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Mission rows need no default and hold null after the upgrade.
            migrationBuilder.AddColumn<DateTime>(
                name: "PressConferenceAlarmDate",
                table: "Mission",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "PressConferenceAlarmLocation",
                table: "Mission",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping these columns discards any stored alarm dates and locations.
            migrationBuilder.DropColumn(
                name: "PressConferenceAlarmDate",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "PressConferenceAlarmLocation",
                table: "Mission");
        }
    }
}
