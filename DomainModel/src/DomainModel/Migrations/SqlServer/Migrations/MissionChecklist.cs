/*
 * Adds five columns to an existing SQL Server schema when the migration is applied, and removes
 * the same five columns when it is rolled back. Up adds an int rights column to Role, three
 * nullable text columns to MissionChecklistState and a bit flag to Checklist.
 */
using DomainModel.Migrations.SqlServer;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260526090337_MissionChecklist")]
    public partial class MissionChecklist : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so the default of 0 gives every existing Role row a
            // value and lets the ALTER succeed on a populated table.
            migrationBuilder.AddColumn<int>(
                name: "ChecklistsRights",
                table: "Role",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // This and the next two columns are nullable with no default, so existing state rows
            // hold null until written.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                table: "MissionChecklistState",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MissionKeywords",
                table: "MissionChecklistState",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Name",
                table: "MissionChecklistState",
                type: "nvarchar(max)",
                nullable: true);

            // Existing Checklist rows get false.
            migrationBuilder.AddColumn<bool>(
                name: "IsMissionOnly",
                table: "Checklist",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any values stored in it since Up ran.
            migrationBuilder.DropColumn(
                name: "ChecklistsRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "Description",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "MissionKeywords",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "Name",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "IsMissionOnly",
                table: "Checklist");
        }
    }
}
