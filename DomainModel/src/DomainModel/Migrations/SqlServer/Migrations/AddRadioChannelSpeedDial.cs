/*
 * Adds nullable integer speed-dial columns to the SQL Server schema: one on RadioChannel, and the
 * same three on both OrganogramArea and OrganogramAreaHistory, so history rows keep the area
 * table's shape. Up adds these seven columns. Down drops exactly those seven, which restores the
 * earlier schema but discards any values stored in them.
 */
#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260714083013_AddRadioChannelSpeedDial")]
    public partial class AddRadioChannelSpeedDial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so existing rows get NULL. That lets the
            // column be added to a populated table without supplying a value for each row.
            migrationBuilder.AddColumn<int>(
                name: "SpeedDial",
                table: "RadioChannel",
                type: "int",
                nullable: true);

            // These three columns match the ones added to OrganogramArea below, so a history row
            // can hold every speed-dial value of an area row.
            migrationBuilder.AddColumn<int>(
                name: "RadioChannelSpeedDial",
                table: "OrganogramAreaHistory",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SectorLeadingChannelSpeedDial",
                table: "OrganogramAreaHistory",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "StagingLeadingChannelSpeedDial",
                table: "OrganogramAreaHistory",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RadioChannelSpeedDial",
                table: "OrganogramArea",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SectorLeadingChannelSpeedDial",
                table: "OrganogramArea",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "StagingLeadingChannelSpeedDial",
                table: "OrganogramArea",
                type: "int",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each drop reverses one AddColumn in Up. Dropping a column deletes its data, so a
            // rollback loses any speed-dial numbers saved after Up ran.
            migrationBuilder.DropColumn(
                name: "SpeedDial",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "RadioChannelSpeedDial",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "SectorLeadingChannelSpeedDial",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "StagingLeadingChannelSpeedDial",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "RadioChannelSpeedDial",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "SectorLeadingChannelSpeedDial",
                table: "OrganogramArea");

            // This is the last of the seven columns from Up, so after it the schema matches the
            // state before this migration.
            migrationBuilder.DropColumn(
                name: "StagingLeadingChannelSpeedDial",
                table: "OrganogramArea");
        }
    }
}
