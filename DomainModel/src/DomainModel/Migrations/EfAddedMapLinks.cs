/*
 * Adds a nullable text column named MapLinks to fifteen SQL Server tables when this migration is
 * applied. Entity Framework Core finds the migration through its DbContext and Migration
 * attributes, and runs Up in the listed order against the database of DataEntitiesContext. The
 * migration id sets where it falls among the other migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250318133756_EfAddedMapLinks")]
    public partial class EfAddedMapLinks : Migration
    {
        /// <summary>
        /// Each call issues one ALTER TABLE ADD on the named table. Because every column is
        /// nullable and has no default, rows that already exist get NULL, so the tables can hold
        /// data when the migration runs.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // nvarchar(max) puts no length limit on the stored string, so values of any length
            // fit, but the column is not suited to a normal index key.
            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "VictimMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            // Each base table here is paired with a matching History table, and both get the same
            // column name and type, so their MapLinks values can be copied between them without
            // conversion.
            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "Victim",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "OrganogramAreaMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "OrganogramArea",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MissionResourceStaticMapPositionHistory",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MissionResourceStaticMapPosition",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MissionResourceMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MissionResource",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "Mission",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MessageMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "Message",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MapMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "MapMarker",
                type: "nvarchar(max)",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "DamageMarkerHistory",
                type: "nvarchar(max)",
                nullable: true);

            // Damage is the last table changed. Adding a table later means adding one more
            // AddColumn call here, in the same form.
            migrationBuilder.AddColumn<string>(
                name: "MapLinks",
                table: "Damage",
                type: "nvarchar(max)",
                nullable: true);
        }
    }
}
