/*
 * Entity Framework Core migration that adds three nullable map columns (an address, a latitude and
 * a longitude) to the MissionResourceMarkerHistory table; Down drops the same three columns to
 * revert it.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250901091135_TM_MissionResrouceMarkerHistory_Colums")]
    public partial class TM_MissionResrouceMarkerHistory_Colums : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing history rows stay valid without a default; nvarchar(max) sets
            // no length limit on the address.
            migrationBuilder.AddColumn<string>(
                name: "MapAddress",
                table: "MissionResourceMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            // SQL Server float is double precision, matching the double CLR type.
            migrationBuilder.AddColumn<double>(
                name: "MapLatitude",
                table: "MissionResourceMarkerHistory",
                type: "float",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "MapLongitude",
                table: "MissionResourceMarkerHistory",
                type: "float",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any stored addresses and coordinates, and running Up
            // again does not bring them back.
            migrationBuilder.DropColumn(
                name: "MapAddress",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "MapLatitude",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "MapLongitude",
                table: "MissionResourceMarkerHistory");
        }
    }
}
