/*
 * Applies an Entity Framework Core schema change to PostgreSQL. Up creates two tables in the
 * public schema, one for per-user role and mission status and one for per-user session data, then
 * adds lookup and uniqueness indexes to each. Down reverses this by dropping both tables. Neither
 * table has a foreign key to the other, so the order in which they are created or dropped does not
 * matter. The migrations runner calls Up when it applies this step and Down when it rolls it back.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class EfPgSessionTables : Migration
    {
        /// <summary>
        /// Both tables are created before any index, because each CreateIndex call names a table
        /// that must already exist.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // ActiveRolesJson and OpenMissionsJson are plain text columns with no length limit, so
            // the database stores whatever string it is given and does not check that it is valid
            // JSON.
            migrationBuilder.CreateTable(
                name: "UserRolesAndMissionsStatus",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    IsMobileSession = table.Column<bool>(type: "boolean", nullable: false),
                    SynchronizationClientName = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    LastActive = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    ActiveRolesJson = table.Column<string>(type: "text", nullable: true),
                    OpenMissionsJson = table.Column<string>(type: "text", nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    // Id is a uuid with no database default, so the application must supply every
                    // key value on insert.
                    table.PrimaryKey("PK_UserRolesAndMissionsStatus", x => x.Id);
                });

            // The three character varying columns are capped at the lengths given, so PostgreSQL
            // rejects a longer value instead of storing it. The nullable uuid and integer columns
            // may be left empty on a row.
            migrationBuilder.CreateTable(
                name: "UserSessionData",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    AccessTokenHash = table.Column<string>(type: "character varying(256)", maxLength: 256, nullable: true),
                    LastActivityDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    StartDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DepartmentStationId = table.Column<Guid>(type: "uuid", nullable: true),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    UserType = table.Column<int>(type: "integer", nullable: true),
                    AdministratorUserSubtype = table.Column<int>(type: "integer", nullable: true),
                    AllowedRoleIdsJson = table.Column<string>(type: "text", nullable: true),
                    SynchronizationClientName = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    ShouldBeLoggedOut = table.Column<bool>(type: "boolean", nullable: false),
                    IsMobileSession = table.Column<bool>(type: "boolean", nullable: false),
                    LastUsedModule = table.Column<int>(type: "integer", nullable: true),
                    ConnectedServerName = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_UserSessionData", x => x.Id);
                });

            // This index serves queries that filter on site alone.
            migrationBuilder.CreateIndex(
                name: "IX_UserRolesAndMissionsStatus_SiteId",
                schema: "public",
                table: "UserRolesAndMissionsStatus",
                column: "SiteId");

            // Because this index is unique, a second row with the same site, department and user
            // fails to insert, so at most one status row exists for each such combination. All
            // three columns are non-nullable, so rows with NULL values cannot get around the
            // constraint.
            migrationBuilder.CreateIndex(
                name: "IX_UserRolesAndMissionsStatus_SiteId_DepartmentId_UserId",
                schema: "public",
                table: "UserRolesAndMissionsStatus",
                columns: new[] { "SiteId", "DepartmentId", "UserId" },
                unique: true);

            // UserId is not the leading column of the composite index, so this separate index
            // serves lookups by user alone.
            migrationBuilder.CreateIndex(
                name: "IX_UserRolesAndMissionsStatus_UserId",
                schema: "public",
                table: "UserRolesAndMissionsStatus",
                column: "UserId");

            migrationBuilder.CreateIndex(
                name: "IX_UserSessionData_SiteId",
                schema: "public",
                table: "UserSessionData",
                column: "SiteId");

            // This index allows only one session row per user per site. For example, a second
            // insert with an existing SiteId and UserId pair is rejected instead of creating a
            // parallel session.
            migrationBuilder.CreateIndex(
                name: "IX_UserSessionData_SiteId_UserId",
                schema: "public",
                table: "UserSessionData",
                columns: new[] { "SiteId", "UserId" },
                unique: true);

            // As on the other table, this separate index serves lookups by user alone.
            migrationBuilder.CreateIndex(
                name: "IX_UserSessionData_UserId",
                schema: "public",
                table: "UserSessionData",
                column: "UserId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping each table also removes its primary key and every index that Up created on
            // it, so Down needs no separate DropIndex calls.
            migrationBuilder.DropTable(
                name: "UserRolesAndMissionsStatus",
                schema: "public");

            migrationBuilder.DropTable(
                name: "UserSessionData",
                schema: "public");
        }
    }
}
