using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230125140409_AlterDatabase31")]
    public partial class AlterDatabase31 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql("UPDATE Role SET SimulatorRights = SimulatorRights | 1 WHERE SimulatorRights & 32 = 32");
            migrationBuilder.Sql("UPDATE Role SET SimulatorRights = SimulatorRights | 32 WHERE SimulatorRights > 0");
            migrationBuilder.Sql("UPDATE Role SET SimulatorRights = SimulatorRights | 1 WHERE SimulatorRights & 2 = 2");
            migrationBuilder.Sql("UPDATE Role SET SimulatorRights = SimulatorRights & ~64 WHERE SimulatorRights & 2 = 2");

            migrationBuilder.DropColumn(
                name: "Name",
                table: "SimulationMessageAttachment");

            migrationBuilder.AddColumn<DateTime>(
                name: "LockDate",
                table: "Mission",
                type: "datetime2",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "LockDate",
                table: "Mission");

            migrationBuilder.AddColumn<string>(
                name: "Name",
                table: "SimulationMessageAttachment",
                type: "nvarchar(max)",
                nullable: false,
                defaultValue: "");
        }
    }
}
