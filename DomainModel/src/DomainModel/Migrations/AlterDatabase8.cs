/*
 * Reverts a set of schema and seed-data changes for the DataEntitiesContext model on SQL Server
 * through Entity Framework Core migrations. Up issues no operations. Down removes tables, columns,
 * indexes, a foreign key and Symbol rows, restores columns on LandmarkObjectManagerTask,
 * ResourceGroupTemplate and User, and widens LandmarkObject.ObjectId. The order of steps in Down
 * matters wherever a constraint or index depends on a column being changed.
 */
using System;
using static Common.Consts;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220221100622_AlterDatabase8")]
    public partial class AlterDatabase8 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and its index are dropped before SenderId itself, since SQL Server
            // refuses to drop a column that a constraint or index still references.
            migrationBuilder.DropForeignKey(
                name: "FK_LandmarkObjectManagerTask_User_SenderId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropIndex(
                name: "IX_LandmarkObjectManagerTask_SenderId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "Number",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "SenderId",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "DefaultResourceService",
                table: "Role");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskAttachment");

            // Both restored columns are nullable, so existing task rows get NULL and no default
            // value is needed.
            migrationBuilder.AddColumn<int>(
                name: "DocumentArchiveFileCategory",
                table: "LandmarkObjectManagerTask",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "DocumentArchiveFileId",
                table: "LandmarkObjectManagerTask",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "ObjectAutoId",
                table: "LandmarkObject");

            // Deletes every Symbol row whose SymbolCategoryEnum equals 13, not a single row picked
            // by primary key.
            migrationBuilder.DeleteData(
                table: "Symbol",
                keyColumn: "SymbolCategoryEnum",
                keyValue: 13);

            // The composite index must go first, because SQL Server cannot use an nvarchar(max)
            // column as an index key, so the widening below would fail while the index exists.
            migrationBuilder.DropIndex(
                name: "IX_LandmarkObject_ObjectId_SiteId",
                table: "LandmarkObject");

            migrationBuilder.AlterColumn<string>(
                name: "ObjectId",
                table: "LandmarkObject",
                type: "nvarchar(max)",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "nvarchar(450)",
                oldNullable: true);

            migrationBuilder.DropColumn(
                name: "IsVisibleOnMap",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "PersonIndex",
                table: "MissionResourceSSRResult");

            // The Id comes from SymbolsIds in Common.Consts, brought in by the using static
            // directive.
            migrationBuilder.DeleteData(
                table: "Symbol",
                keyColumn: "Id",
                keyValue: SymbolsIds.PersonSpottedSymbolId);

            migrationBuilder.DropColumn(
                name: "Destination",
                table: "Victim");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryGroupCache");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryUserCache");

            // The column is non-nullable with defaultValue 0, so rows already in
            // ResourceGroupTemplate receive 0 instead of making the add fail; the three count
            // columns below follow the same rule.
            migrationBuilder.AddColumn<int>(
                name: "NominalGroupLeaderCount",
                table: "ResourceGroupTemplate",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "NominalResourceLeaderCount",
                table: "ResourceGroupTemplate",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "NominalScbaCount",
                table: "ResourceGroupTemplate",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: "NominalStaffCount",
                table: "ResourceGroupTemplate",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Existing users get false through the default, so this step flags none of them to
            // change their password.
            migrationBuilder.AddColumn<bool>(
                name: "HasToChangePasswordNextLogin",
                table: "User",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
