/*
 * Extends the MissionResource table with four optional integer limit columns and reverses that on
 * rollback, as an Entity Framework Core migration tied to DataEntitiesContext. The Migration
 * attribute's identifier is what EF Core uses to order this step against other migrations and
 * record it as applied.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250401081813_AddMaxValues")]
    public partial class AddMaxValues : Migration
    {
        /// <summary>
        /// Every column is nullable, so existing rows simply hold NULL and no default value or data
        /// backfill is needed.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "MaxGroupLeaderCount",
                table: "MissionResource",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MaxResourceLeaderCount",
                table: "MissionResource",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MaxScbaCount",
                table: "MissionResource",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "MaxStaffCount",
                table: "MissionResource",
                type: "int",
                nullable: true);
        }

        /// <summary>
        /// Drops exactly the four columns Up created; any values stored in them are lost on
        /// rollback.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "MaxGroupLeaderCount",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MaxResourceLeaderCount",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MaxScbaCount",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "MaxStaffCount",
                table: "MissionResource");
        }
    }
}
