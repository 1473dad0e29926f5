/*
 * Entity Framework Core schema migration for PostgreSQL. Up adds seven nullable integer columns in
 * the public schema: one on RadioChannel, and the same three on both OrganogramArea and
 * OrganogramAreaHistory. Down drops exactly those seven columns again. The migration runner calls
 * Up when applying the migration and Down when reverting it, so both methods must list the same
 * columns for a revert to restore the prior schema.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations
{
    using DomainModel;

    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260714082846_AddRadioChannelSpeedDial")]
    public partial class AddRadioChannelSpeedDial : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable and has no default, so existing RadioChannel rows get NULL
            // and adding it doesn't fail on a NOT NULL check.
            migrationBuilder.AddColumn<int>(
                name: "SpeedDial",
                schema: "public",
                table: "RadioChannel",
                type: "integer",
                nullable: true);

            // OrganogramAreaHistory gets the same three columns that OrganogramArea gets below,
            // with matching names, type and nullability; a change to one set should be mirrored in
            // the other.
            migrationBuilder.AddColumn<int>(
                name: "RadioChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "integer",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SectorLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "integer",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "StagingLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "integer",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "RadioChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea",
                type: "integer",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SectorLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea",
                type: "integer",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "StagingLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea",
                type: "integer",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any values stored in it. Reapplying Up afterwards brings
            // the column back as NULL, because Up sets no default.
            migrationBuilder.DropColumn(
                name: "SpeedDial",
                schema: "public",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "RadioChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "SectorLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "StagingLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "RadioChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "SectorLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea");

            // This is the last of the seven drops. Each drop pairs with one AddColumn in Up, so a
            // column added there needs its matching drop here.
            migrationBuilder.DropColumn(
                name: "StagingLeadingChannelSpeedDial",
                schema: "public",
                table: "OrganogramArea");
        }
    }
}
