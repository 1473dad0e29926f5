/*
 * Defines the rollback step of an Entity Framework Core migration, which removes the
 * MissionResourceHistoryV2 table when the database is migrated back past this point.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class CreateNewMissionResourceHistory : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row stored in it, so reverting this migration
            // loses that data.
            migrationBuilder.DropTable(
                name: "MissionResourceHistoryV2");
        }
    }
}
