/*
 * Applies an Entity Framework Core schema and data change when run: it adds a nullable integer
 * column LayerFromUrlType to the MapPredefinedLayer table, then seeds one User row for a
 * synchronization administrator account. Both steps run in order inside Up.
 */
using System;
using Common;
using Common.Enums.EntityEnums;
using static Common.Consts;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220907124021_AlterDatabase20")]
    public partial class AlterDatabase20 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {

            // Because the column is nullable and has no default value, existing MapPredefinedLayer
            // rows get NULL instead of needing a value.
            migrationBuilder.AddColumn<int>(
                name: "LayerFromUrlType",
                table: "MapPredefinedLayer",
                type: "int",
                nullable: true);


            // Each value lines up by position with the column name at the same index, so adding or
            // reordering a column needs the same change in the values row. The Id and SiteId come
            // from shared constants, the subtype enum is stored as its int value, and
            // MustChangePassword is set to true.
            migrationBuilder.InsertData(
                table: "User",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Phone", "Name", "Initials", "TransponderId", "BarcodeId", "Password", "Salt", "AccountDeactivated", "CannotChangePassword", "LoginBypassActiveDirectory", "ChangePasswordByQuestion", "Question", "Answer", "Culture", "Image", "Rank", "BusinessId", "MustChangePassword", "ActiveDirectoryLogin", "ActiveDirectorySid", "ActiveDirectoryGuid", "LicenseOrganization", "TypeOfUser", "NewElsView", "LicenseGeomapsLevel", "LicenseScenarioLevel", "DateInsertedInDatabase", "DateUpdatedInDatabase", "SkipInitialSynchronization", "IsAccountDeactivatedAutomatically", "AdministratorUserSubtype" },
                values: new object[,]
                {
                    { UsersIds.SynchronizationAdministratorId, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), SitesIds.CommandxSiteId, null, "SynchronizationAdministrator", "SAD", null, null, "<password-hash>", "<password-salt>", false, false, false, false, null, null, null, null, null, null, true, null, null, null, 0, 1, false, 0, 0, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local), false, false, (int)AdministratorUserSubtypeEnum.SynchronizationAdministrator }
                });
        }
    }
}
