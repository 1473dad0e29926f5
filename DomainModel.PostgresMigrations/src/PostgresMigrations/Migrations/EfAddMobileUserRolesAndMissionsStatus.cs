/*
 * Creates the MobileUserRolesAndMissionsStatus table in the public schema when the migration is
 * applied, and drops it on rollback. The table holds one row per site, department and user, with
 * role names, mission states and several sync timestamps. Up builds the table first and then its
 * three indexes, because each index refers to the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations.Builders;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260923100757_EfAddMobileUserRolesAndMissionsStatus")]
    public partial class EfAddMobileUserRolesAndMissionsStatus : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only UserName and the two text columns accept null. The Guid and DateTime columns
            // are non-nullable, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "MobileUserRolesAndMissionsStatus",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    DepartmentId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserId = table.Column<Guid>(type: "uuid", nullable: false),
                    UserName = table.Column<string>(type: "character varying(512)", maxLength: 512, nullable: true),
                    ChangesOn = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    SyncedOn = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    OperatiorRoleNames = table.Column<string>(type: "text", nullable: true),
                    OperatiorMissionStates = table.Column<string>(type: "text", nullable: true),
                    OperatiorSyncedOn = table.Column<DateTime>(type: "timestamp with time zone", nullable: false),
                    ManagerSyncedOn = table.Column<DateTime>(type: "timestamp with time zone", nullable: false)
                },
                constraints: table =>
                {
                    // Id is the only key. The natural identity of a row is enforced separately by
                    // the unique index below.
                    table.PrimaryKey("PK_MobileUserRolesAndMissionsStatus", x => x.Id);
                });

            migrationBuilder.CreateIndex(
                name: "IX_MobileUserRolesAndMissionsStatus_SiteId",
                schema: "public",
                table: "MobileUserRolesAndMissionsStatus",
                column: "SiteId");

            // This unique index allows at most one row per site, department and user. Inserting a
            // second row with the same three Guids fails, even if its Id differs.
            migrationBuilder.CreateIndex(
                name: "IX_MobileUserRolesAndMissionsStatus_SiteId_DepartmentId_UserId",
                schema: "public",
                table: "MobileUserRolesAndMissionsStatus",
                columns: new[] { "SiteId", "DepartmentId", "UserId" },
                unique: true);

            // UserId is the last column of the composite index, so lookups by UserId alone rely on
            // this separate index.
            migrationBuilder.CreateIndex(
                name: "IX_MobileUserRolesAndMissionsStatus_UserId",
                schema: "public",
                table: "MobileUserRolesAndMissionsStatus",
                column: "UserId");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table also removes its indexes and every stored row, so rolling back
            // discards the data.
            migrationBuilder.DropTable(
                name: "MobileUserRolesAndMissionsStatus",
                schema: "public");
        }
    }
}
