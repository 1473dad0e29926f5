/*
 * Entity Framework Core migration that adds a nullable EndDate column to MissionShareConfiguration
 * and a required MissionSharingDuration column to DepartmentStation, and drops both again on
 * rollback.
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
    [Migration("20241105122707_DepartmentStation_ShareDuration")]
    public partial class DepartmentStation_ShareDuration : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so rows already in the table get NULL and no default value is needed.
            migrationBuilder.AddColumn<DateTime>(
                name: "EndDate",
                table: "MissionShareConfiguration",
                type: "datetime2",
                nullable: true);

            // Non-nullable, so the default of 0.0 is what every existing DepartmentStation row
            // receives.
            migrationBuilder.AddColumn<double>(
                name: "MissionSharingDuration",
                table: "DepartmentStation",
                type: "float",
                nullable: false,
                defaultValue: 0.0);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards whatever values these columns hold.
            migrationBuilder.DropColumn(
                name: "EndDate",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "MissionSharingDuration",
                table: "DepartmentStation");
        }
    }
}
