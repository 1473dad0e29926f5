/*
 * EF Core migration whose Up step changes nothing, while reverting it drops the
 * StationCockpitShareTokens table.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    public partial class CockpitToken : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also deletes every row stored in it, so reverting this migration
            // loses that data.
            migrationBuilder.DropTable(
                name: "StationCockpitShareTokens");
        }
    }
}
