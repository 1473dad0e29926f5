/*
 * Adds two required boolean flag columns to the public Victim table through Entity Framework Core.
 * Up creates them and Down drops them again, so rolling back returns the table to its earlier
 * shape.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260626102146_AddVictimType")]
    public partial class AddVictimType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The default of false lets the column be NOT NULL on a table that already has rows,
            // because each existing row is filled with false instead of breaking the constraint.
            migrationBuilder.AddColumn<bool>(
                name: "IsPSNV",
                schema: "public",
                table: "Victim",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "IsTransportReady",
                schema: "public",
                table: "Victim",
                type: "boolean",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns removes every value stored in them, so a later Up starts every
            // row at false again.
            migrationBuilder.DropColumn(
                name: "IsPSNV",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "IsTransportReady",
                schema: "public",
                table: "Victim");
        }
    }
}
