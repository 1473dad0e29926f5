/*
 * Entity Framework Core migration that adds an optional takeover date to the Mission table in Up
 * and removes it again in Down, so the two steps mirror each other.
 */
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DomainModel;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240312080908_MissionTakeoverDate")]
    public partial class MissionTakeoverDate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Mission rows receive NULL and need no default value.
            migrationBuilder.AddColumn<DateTime>(
                name: "TakeoverDate",
                table: "Mission",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards any takeover dates stored since Up ran.
            migrationBuilder.DropColumn(
                name: "TakeoverDate",
                table: "Mission");
        }
    }
}
