/*
 * Rolls this migration back: Down drops the UserRolesAndMissionsStatus and UserSessionData tables,
 * discarding any rows they hold.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    public partial class EfSqlSessionTables : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "UserRolesAndMissionsStatus");

            // Dropped second; the generated DROP TABLE errors if this table no longer exists.
            migrationBuilder.DropTable(
                name: "UserSessionData");
        }
    }
}
