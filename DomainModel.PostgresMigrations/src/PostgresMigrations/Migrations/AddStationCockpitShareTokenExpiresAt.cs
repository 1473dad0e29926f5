/*
 * Entity Framework Core migration that adds a nullable ExpiresAt timestamp-with-time-zone column
 * to public.StationCockpitShareTokens and drops it again on rollback.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260923120001_AddStationCockpitShareTokenExpiresAt")]
    public partial class AddStationCockpitShareTokenExpiresAt : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, rows already in the table get null and need no
            // default value.
            migrationBuilder.AddColumn<DateTime>(
                name: "ExpiresAt",
                table: "StationCockpitShareTokens",
                type: "timestamp with time zone",
                schema: "public",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards every stored ExpiresAt value, so rolling back loses
            // that data.
            migrationBuilder.DropColumn(
                name: "ExpiresAt",
                table: "StationCockpitShareTokens",
                schema: "public");
        }
    }
}
