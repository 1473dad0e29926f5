/*
 * An Entity Framework Core migration that adds four nullable datetime2 columns to the
 * MissionResource table when applied. Up adds them and Down drops the same four, so rolling back
 * restores the earlier schema.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250403104908_FMSStateDates")]
    public partial class FMSStateDates : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in MissionResource receive NULL and no default value is
            // needed when the column is added.
            migrationBuilder.AddColumn<DateTime>(
                name: "FMSStatusArrived",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);

            // Added with the same type and nullability as the other three columns.
            migrationBuilder.AddColumn<DateTime>(
                name: "FMSStatusFinished",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "FMSStatusMarch",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);

            // Last of the four columns, matching the final DropColumn in Down.
            migrationBuilder.AddColumn<DateTime>(
                name: "FMSStatusStation",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards any timestamps stored in it, so a rollback loses that
            // data.
            migrationBuilder.DropColumn(
                name: "FMSStatusArrived",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "FMSStatusFinished",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "FMSStatusMarch",
                table: "MissionResource");

            // Completes the reversal.
            migrationBuilder.DropColumn(
                name: "FMSStatusStation",
                table: "MissionResource");
        }
    }
}
