#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DomainModel.Migrations
{
    public partial class AddInitData : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The seeded users belong to these two sites, so the sites go in first.
            migrationBuilder.InsertData(
                table: "Site",
                columns: new[] { "Id", "Code", "DateCreated", "DateModified", "IsActive", "Name", "IsTemplate", "IsSystem" },
                columnTypes: new[] { "uuid", "text", "timestamp with time zone", "timestamp with time zone", "boolean", "text", "boolean", "boolean" },
                values: new object[,]
                {
                    { SiteId, "CX", new DateTime(2019, 6, 6, 15, 20, 27, 453, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 453, DateTimeKind.Local).ToUniversalTime(), true, "CommandX", true, false },
                    { SiteAdminId, "AD", new DateTime(2019, 6, 6, 15, 20, 27, 453, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 453, DateTimeKind.Local).ToUniversalTime(), true, "Admin", false, true }
                });

            CreateUsers(migrationBuilder);
        }

        /// <summary>
        /// Seeds the fixed accounts that code elsewhere finds through the global::Common.Consts.UsersIds
        /// constants. The Ids are fixed, so an existing row with the same Id makes the insert fail
        /// on the primary key.
        /// </summary>
        private static void CreateUsers(MigrationBuilder migrationBuilder)
        {
            // Each value row must list exactly as many values as the 36 names in columns, in the
            // same order. A value in the wrong slot still compiles, so adding or moving a column
            // means editing every row at the same place. The timestamps are built as local time
            // and then converted with ToUniversalTime. The stored instant therefore depends on the
            // time zone of the machine running the migration. For example, 15:20 local at UTC+2 is
            // stored as 13:20. Npgsql accepts only UTC DateTime values for timestamp with time
            // zone columns, so these values must stay UTC. Hash and salt are written as given,
            // with no hashing in this step. The SynchronizationAdministrator, DefaultName and
            // Administrator (AD) rows have MustChangePassword set to true (on AD it lets the start-up
            // apply PasswordForAdministratorUser). The first two have AdministratorUserSubtype 16;
            // all other rows leave the subtype null.
            // TypeOfUser differs per account (11, 14, 13, 1, 1, 10, 1), so copying a row to add an
            // account means setting that value on purpose.
            migrationBuilder.InsertData(
                table: "User",
                columns: new[] { "Id", "DateCreated", "DateModified", "SiteId", "Phone", "Name", "Initials", "TransponderId", "BarcodeId", "Password", "Salt", "AccountDeactivated", "CannotChangePassword", "LoginBypassActiveDirectory", "ChangePasswordByQuestion", "Question", "Answer", "Culture", "Image", "Rank", "BusinessId", "MustChangePassword", "ActiveDirectoryLogin", "ActiveDirectorySid", "ActiveDirectoryGuid", "LicenseOrganization", "TypeOfUser", "NewElsView", "LicenseGeomapsLevel", "LicenseScenarioLevel", "DateInsertedInDatabase", "DateUpdatedInDatabase", "SkipInitialSynchronization", "IsAccountDeactivatedAutomatically", "AdministratorUserSubtype", "InvalidLoginAttempts" },
                columnTypes: new[] { "uuid", "timestamp with time zone", "timestamp with time zone", "uuid", "character varying(450)", "character varying(450)", "character varying(450)", "character varying(450)", "character varying(450)", "text", "text", "boolean", "boolean", "boolean", "boolean", "text", "text", "text", "bytea", "text", "text", "boolean", "text", "text", "uuid", "integer", "integer", "boolean", "integer", "integer", "timestamp with time zone", "timestamp with time zone", "boolean", "boolean", "integer", "integer" },
                values: new object[,]
                {
                    { global::Common.Consts.UsersIds.HostedServiceExecutorId, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), SiteAdminId, null, "HostedServiceExecutor", "hse", null, null, "SERVICE_USER_PASSWORD_HASH_PLACEHOLDER", "SERVICE_USER_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, false, null, null, null, 0, 11, false, 0, 0, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), false, false, null, 0 },
                    { global::Common.Consts.UsersIds.SynchronizationUserId, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), SiteAdminId, null, "SynchronizationUser", "su", null, null, "SERVICE_USER_PASSWORD_HASH_PLACEHOLDER", "SERVICE_USER_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, false, null, null, null, 0, 14, false, 0, 0, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), false, false, null, 0 },
                    { global::Common.Consts.UsersIds.LastLoginDateServiceExecutorId, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), SiteAdminId, null, "LastLoginDateServiceExecutor", "lldse", null, null, "SERVICE_USER_PASSWORD_HASH_PLACEHOLDER", "SERVICE_USER_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, false, null, null, null, 0, 13, false, 0, 0, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), false, false, null, 0 },
                    { global::Common.Consts.UsersIds.SynchronizationAdministratorId, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), global::Common.Consts.SitesIds.CommandxSiteId, null, "SynchronizationAdministrator", "SAD", null, null, "SYNC_ADMIN_PASSWORD_HASH_PLACEHOLDER", "SYNC_ADMIN_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, true, null, null, null, 0, 1, false, 0, 0, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), false, false, 16, 0 },
                    { new Guid("56df22b7-22e6-45e6-8804-0e47e136472d"), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), global::Common.Consts.SitesIds.CommandxSiteId, null, global::Common.Consts.DefaultName, global::Common.Consts.DefaultName, null, null, "######", "######", false, false, false, false, null, null, null, null, null, null, true, null, null, null, 0, 1, false, 0, 0, new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), new DateTime(2022, 9, 6, 8, 32, 30, 234, DateTimeKind.Local).ToUniversalTime(), false, false, 16, 0 },
                    { global::Common.Consts.UsersIds.SiteAdministratorId, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), SiteAdminId, null, "SiteAdmin", "sa", null, null, "SERVICE_USER_PASSWORD_HASH_PLACEHOLDER", "SERVICE_USER_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, false, null, null, null, 0, 10, false, 0, 0, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), false, false, null, 0 },
                    { global::Common.Consts.UsersIds.AdministratorId, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), SiteId, null, "Administrator", "AD", null, null, "ADMIN_PASSWORD_HASH_PLACEHOLDER", "ADMIN_PASSWORD_SALT_PLACEHOLDER", false, false, false, false, null, null, null, null, null, null, true, null, null, null, 0, 1, false, 0, 0, new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), new DateTime(2019, 6, 6, 15, 20, 27, 538, DateTimeKind.Local).ToUniversalTime(), false, false, null, 0 }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
