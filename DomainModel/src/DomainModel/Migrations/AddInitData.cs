/*
 * Seeds a new database with two sites, one user for each site and a logo image for the site keyed
 * by SiteId, as an Entity Framework Core migration. Up inserts the sites before the users and the
 * logo because those rows carry SiteId or SiteAdminId values that point back at the site rows.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20210429131725_AddInitData")]
    public partial class AddInitData : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// The three inserts run in the order written when the migration is applied, so rows that
        /// reference a site come after the site rows.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // The two sites set opposite flags: the SiteId row has IsTemplate true and IsSystem
            // false, while the SiteAdminId row has IsTemplate false and IsSystem true.
            migrationBuilder.InsertData(
                table: "Site",
                columns: new[] { "Id", "Code", "DateCreated", "DateModified", "IsActive", "Name", "IsTemplate", "IsSystem" },
                values: new object[,]
                {
                    { SiteId, "CX", new System.DateTime(2019, 6, 6, 15, 20, 27, 453, System.DateTimeKind.Local), new System.DateTime(2019, 6, 6, 15, 20, 27, 453, System.DateTimeKind.Local), true, "CommandX", true, false },
                    { SiteAdminId, "AD", new System.DateTime(2019, 6, 6, 15, 20, 27, 453, System.DateTimeKind.Local), new System.DateTime(2019, 6, 6, 15, 20, 27, 453, System.DateTimeKind.Local), true, "Admin", false, true }
                });

            // Each value is matched to a column by its position, so adding a column means adding a
            // value at the same index in both rows. The rows differ only in Id, dates, name,
            // initials, the stored Password and Salt, MustChangePassword (true only for
            // Administrator), TypeOfUser (10 versus 1) and SiteId. SiteAdmin is tied to
            // SiteAdminId and Administrator to SiteId.
            migrationBuilder.InsertData(
                table: "User",
                columns: new[] {
                    "Id", "DateCreated", "DateModified", "SourceId", "Phone", "Name", "Initials",
                    "TransponderId", "BarcodeId", "Password", "Salt", "AccountDeactivated",
                    "CannotChangePassword", "LoginWithoutPassword", "LoginBypassActiveDirectory",
                    "ChangePasswordByQuestion", "Question", "Answer", "HasToChangePasswordNextLogin",
                    "Culture", "IsAdministrator", "IsMainUser", "IsUser", "Image", "ArcGISUserName",
                    "ArcGISPassword", "ArcGISPasswordSalt", "IsMainAdministrator", "IsUserAdministrator",
                    "Rank", "BusinessId", "MustChangePassword", "ActiveDirectoryLogin",
                    "ActiveDirectorySid", "ActiveDirectoryGuid", "LicenseOrganization",
                    "LicenseVersionScenarionLevel", "LicenseVersionGeomapsLevel", "TypeOfUser",
                    "LastUsedDepartmentId", "NewElsView", "SiteId" },
                values: new object[,]
                {
                    { global::Common.Consts.UsersIds.SiteAdministratorId, new System.DateTime(2019, 6, 6, 15, 20, 27, 538, System.DateTimeKind.Local), new System.DateTime(2019, 6, 6, 15, 20, 27, 538, System.DateTimeKind.Local), null, null, "SiteAdmin", "sa", null, null, "9uXgUBcZ7Z9yy07BZBCp5T9zQc+DKyBSJuksU3zJSQE=", "ycomwsD3inaZIsO+VHq8tg==", false, false, false, false, false, null, null, false, null, false, true, false, null, null, null, null, false, false, null, null, false, null, null, null, 0, 0, 0, 10, null, false, SiteAdminId },
                    { global::Common.Consts.UsersIds.AdministratorId, new System.DateTime(2019, 6, 6, 15, 20, 27, 538, System.DateTimeKind.Local), new System.DateTime(2019, 6, 6, 15, 20, 27, 538, System.DateTimeKind.Local), null, null, "Administrator", "AD", null, null, "D3M5NXQifKlxP/VG/xeNa3SpUN9b0i/hvCgP93oKdD0=", "BZirHMBTDEaDVP2xNV4UwQ==", false, false, false, false, false, null, null, false, null, false, true, false, null, null, null, null, false, false, null, null, true, null, null, null, 0, 0, 0, 1, null, false, SiteId }
                });

            // The one-dimensional values array inserts a single row. The image bytes are read from
            // disk when the migration runs, so a missing file throws and stops this step.
            migrationBuilder.InsertData(
                table: "Logo",
                columns: new[] { "SiteId", "LogoImage", "DateCreated", "DateModified" },
                values: new object[]
                {
                    SiteId,
                    System.IO.File.ReadAllBytes(global::Common.PathHelper.CommandXLogo), new System.DateTime(2020, 10, 14, 15, 20, 27, 453, System.DateTimeKind.Local), new System.DateTime(2020, 10, 14, 15, 20, 27, 453, System.DateTimeKind.Local)
                });
        }
    }
}
