/*
 * Entity Framework Core migration that adds two nullable columns to the MissionResource table in
 * Up and drops the same two columns in Down, so applying and then reverting it leaves the table
 * schema as it was.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250407070013_LatestResourceCommunication")]
    public partial class LatestResourceCommunication : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and no default value is needed.
            migrationBuilder.AddColumn<DateTime>(
                name: "LatestCommunicationDateWithDevice",
                table: "MissionResource",
                type: "datetime2",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "LatestResourceDeviceMonitoringId",
                table: "MissionResource",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the columns discards any values stored in them.
            migrationBuilder.DropColumn(name: "LatestCommunicationDateWithDevice", table: "MissionResource");
            migrationBuilder.DropColumn(name: "LatestResourceDeviceMonitoringId", table: "MissionResource");
        }
    }
}
