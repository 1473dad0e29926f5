/*
 * Reverts the resource administration schema change on PostgreSQL. Entity Framework Core calls
 * Down when this migration is rolled back. It drops two department-station tables in the public
 * schema, then removes the same four creator and editability columns from ResourceGroupTemplate
 * and from Resource.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using DomainModel;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class PgCX53847_ResourceAdministration : Migration
    {
        /// <summary>
        /// Each drop discards the stored data with it. Rolling back therefore loses
        /// department-station assignments and creator values, and nothing here restores them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(name: "ResourceAdministrativeDepartmentStation", schema: "public");

            migrationBuilder.DropTable(name: "ResourceGroupTemplateAdministrativeDepartmentStation", schema: "public");

            migrationBuilder.DropColumn(name: "Creator_ClientName", table: "ResourceGroupTemplate", schema: "public");

            migrationBuilder.DropColumn(name: "Creator_CreatorDepartmentStationId", table: "ResourceGroupTemplate", schema: "public");

            migrationBuilder.DropColumn(name: "Creator_SynchronizationRole", table: "ResourceGroupTemplate", schema: "public");

            migrationBuilder.DropColumn(name: "IsEditable", table: "ResourceGroupTemplate", schema: "public");

            // The same four column names are now removed from Resource, each matched by exact
            // name, table and schema.
            migrationBuilder.DropColumn(name: "Creator_ClientName", table: "Resource", schema: "public");

            migrationBuilder.DropColumn(name: "Creator_CreatorDepartmentStationId", table: "Resource", schema: "public");

            migrationBuilder.DropColumn(name: "Creator_SynchronizationRole", table: "Resource", schema: "public");

            migrationBuilder.DropColumn(name: "IsEditable", table: "Resource", schema: "public");
        }
    }
}
