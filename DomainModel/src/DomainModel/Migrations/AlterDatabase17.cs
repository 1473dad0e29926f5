/*
 * An EF Core migration that makes no change when applied. On rollback it drops two check
 * constraints, folds each administrator row's AdministratorUserSubtype back into its TypeOfUser or
 * UserType code, then drops that column, two Abbreviation columns and four tables.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20220713092309_AlterDatabase17")]
    public partial class AlterDatabase17 : Migration
    {
        /// <summary>
        /// Empty, so applying this migration leaves the schema unchanged.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The check constraints name AdministratorUserSubtype, so they are removed before that
            // column is dropped further down.
            migrationBuilder.DropCheckConstraint(
                name: "CHK_UserTypeActiveDirectoryGroup_AdministratorUserSubtype",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_User_AdministratorUserSubtype",
                table: "User");

            // Only rows with TypeOfUser 1 change, and the subtype picks the new code: subtype 2
            // gives 3, subtype 3 gives 4, and null or any unlisted value gives 1. It must run
            // while the column still exists.
            migrationBuilder.Sql(@"
                update [user] set TypeOfUser =
	                case AdministratorUserSubtype
                    when 1 then 2 --UserAdministrator
                    when 2 then 3 --SystemAdministrator
                    when 3 then 4 --SystemAndUserAdministrator
                    else 1 end --MainAdministrator
                where TypeOfUser = 1;", false);

            // There is no case for subtype 3 here, so a group row with subtype 3 gets UserType 1.
            migrationBuilder.Sql(@"
                update [UserTypeActiveDirectoryGroup] set UserType =
	                case AdministratorUserSubtype
                    when 1 then 2--UserAdministrator
                    when 2 then 3 --SystemAdministrator
                    else 1 end --MainAdministrator
                where UserType = 1;", false);

            // This runs after both updates because they read this column.
            migrationBuilder.DropColumn(
                name: "AdministratorUserSubtype",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "AdministratorUserSubtype",
                table: "User");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPosition");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropTable(
                name: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "Abbreviation",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "Abbreviation",
                table: "Resource");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHistory");
        }
    }
}
