/*
 * Adds five map-position columns to the MissionResource table and removes them again on rollback,
 * through an Entity Framework Core migration. Up and Down name the same five columns, so reverting
 * brings back the earlier schema but throws away any values stored in them.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    using System;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Migrations;

    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241204101656_MissionResource_Psoition")]
    public partial class MissionResource_Psoition : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The address is nullable nvarchar(max), so existing rows get null and need no
            // backfill.
            migrationBuilder.AddColumn<string>(
                name: "MapAddress",
                table: "MissionResource",
                type: "nvarchar(max)",
                nullable: true);

            // Latitude and longitude are both SQL float (double precision) and nullable, so a
            // resource can exist with no coordinates.
            migrationBuilder.AddColumn<double>(
                name: "MapLatitude",
                table: "MissionResource",
                type: "float",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "MapLongitude",
                table: "MissionResource",
                type: "float",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "MapPositionDate",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);

            // This column is non-nullable, so the default of 0 fills every existing row and lets
            // the column be added to a table that already has data.
            migrationBuilder.AddColumn<int>(
                name: "MapPositionSource",
                table: "MissionResource",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops exactly the columns Up added, and the data in them is lost.
            migrationBuilder.DropColumn(
                name: "MapAddress",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MapLatitude",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MapLongitude",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MapPositionDate",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MapPositionSource",
                table: "MissionResource");
        }
    }
}
