/*
 * Entity Framework Core migration that extends the schema in `Up` and restores the previous schema
 * in `Down`. `Up` adds three nullable `float` columns to ResourceTelemetryData, then creates the
 * VictimTelemetryData table with a foreign key to Site and an index on that key. `Down` drops the
 * table and then the three columns.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220810133048_AlterDatabase18")]
    public partial class AlterDatabase18 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so rows that already exist get NULL and the migration needs
            // no default value; SQL Server `float` is the 8-byte type that maps to `double`.
            migrationBuilder.AddColumn<double>(
                name: "Pitch",
                table: "ResourceTelemetryData",
                type: "float",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "Roll",
                table: "ResourceTelemetryData",
                type: "float",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "Yaw",
                table: "ResourceTelemetryData",
                type: "float",
                nullable: true);

            // The server fills the `Id` and the four UTC timestamp columns through their SQL
            // defaults whenever an insert leaves them out. `Name1`, `Value` and `SiteId` have no
            // default and must always be supplied.
            migrationBuilder.CreateTable(
                name: "VictimTelemetryData",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    Name1 = table.Column<string>(type: "nvarchar(256)", maxLength: 256, nullable: false),
                    Value = table.Column<string>(type: "nvarchar(max)", nullable: false),
                    detectedOnUtc = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    capturedOnUtc = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    createdOnUtc = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    modifiedOnUtc = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VictimTelemetryData", x => x.Id);
                    // With `Restrict`, the database refuses to delete a Site row while any
                    // VictimTelemetryData row still points at it.
                    table.ForeignKey(
                        name: "FK_VictimTelemetryData_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // This index on the foreign key column speeds up lookups and joins by `SiteId`.
            migrationBuilder.CreateIndex(
                name: "IX_VictimTelemetryData_SiteId",
                table: "VictimTelemetryData",
                column: "SiteId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its key, foreign key and index.
            migrationBuilder.DropTable(
                name: "VictimTelemetryData");

            // Each column drop deletes the values that column holds, so rolling back loses that
            // data.
            migrationBuilder.DropColumn(
                name: "Pitch",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "Roll",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "Yaw",
                table: "ResourceTelemetryData");
        }
    }
}
