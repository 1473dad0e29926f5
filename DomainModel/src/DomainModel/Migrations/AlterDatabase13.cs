/*
 * Entity Framework Core schema migration. Up adds a telemetry column to Victim, renames three Map
 * columns, and adds a CreatedWithAPI flag to Resource. It then rebuilds Resource's filtered unique
 * index to use that flag and deletes one SiteSetting row. Down undoes the schema steps in an order
 * that keeps the index and the column consistent.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220511141030_AlterDatabase13")]
    public partial class AlterDatabase13 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing Victim rows need no value.
            migrationBuilder.AddColumn<string>(
                name: "TelemetryId",
                table: "Victim",
                type: "nvarchar(256)",
                maxLength: 256,
                nullable: true);

            // A rename keeps the data in these Map columns, which a drop and add would lose.
            migrationBuilder.RenameColumn(
                name: "PublishToArcgisPortalItemName",
                table: "Map",
                newName: "PublicationToArcgisPortalItemName");

            migrationBuilder.RenameColumn(
                name: "PublishToArcgisPortalGroupsIds",
                table: "Map",
                newName: "PublicationToArcgisPortalGroupsIds");

            migrationBuilder.RenameColumn(
                name: "IsPublishToArcgisEnabled",
                table: "Map",
                newName: "IsPublicationToArcgisEnabled");

            // The default of false fills existing rows, so they stay under the unique index below.
            // This column must exist before that index, because the index filter names it.
            migrationBuilder.AddColumn<bool>(
                name: "CreatedWithAPI",
                table: "Resource",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // A filter can't be changed in place, so the index is dropped and rebuilt.
            migrationBuilder.DropIndex(
               name: "IX_Resource_Name_ServiceType_SiteId",
               table: "Resource");

            // Name, ServiceType and SiteId must now be unique only among live, ordinary resources
            // not created with the API. For example, two API-created rows with the same name at
            // one site are both allowed.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_Name_ServiceType_SiteId",
                table: "Resource",
                columns: new[] { "Name", "ServiceType", "SiteId" },
                unique: true,
                filter: "DeleteDate IS NULL AND IsSingleMissionResource = 0 AND IsGroupingResource = 0 AND CreatedWithAPI = 0");

            // Down has no matching insert, so rolling back does not bring this row back.
            migrationBuilder.DeleteData(
               table: "SiteSetting",
               keyColumn: "Key",
               keyValue: "ActiveDirectorySettings");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // This index goes first because its filter references CreatedWithAPI, and SQL Server
            // won't drop a column that an index still uses.
            migrationBuilder.DropIndex(
               name: "IX_Resource_Name_ServiceType_SiteId",
               table: "Resource");

            migrationBuilder.DropColumn(
                name: "CreatedWithAPI",
                table: "Resource");

            // This filter has no CreatedWithAPI term, so API-created rows that share a name, type
            // and site would make this index creation fail.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_Name_ServiceType_SiteId",
                table: "Resource",
                columns: new[] { "Name", "ServiceType", "SiteId" },
                unique: true,
                filter: "DeleteDate IS NULL AND IsSingleMissionResource = 0 AND IsGroupingResource = 0");

            migrationBuilder.RenameColumn(
                name: "PublicationToArcgisPortalItemName",
                table: "Map",
                newName: "PublishToArcgisPortalItemName");

            migrationBuilder.RenameColumn(
                name: "PublicationToArcgisPortalGroupsIds",
                table: "Map",
                newName: "PublishToArcgisPortalGroupsIds");

            migrationBuilder.RenameColumn(
                name: "IsPublicationToArcgisEnabled",
                table: "Map",
                newName: "IsPublishToArcgisEnabled");

            migrationBuilder.DropColumn(
                name: "TelemetryId",
                table: "Victim");
        }
    }
}
