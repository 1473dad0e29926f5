/*
 * Entity Framework Core schema migration whose rollback step drops two tables and then removes the
 * same three columns, Creator_ClientName, Creator_SynchronizationRole and IsEditable, from both
 * ResourceGroupTemplate and Resource.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    public partial class AddResourceAdministrativeProperties : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// EF Core calls this when the migration is reverted, to return the schema to its earlier
        /// shape.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "ResourceAdministrativeDepartmentStation");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplateAdministrativeDepartmentStation");

            // The three columns dropped here from ResourceGroupTemplate are dropped again below
            // from Resource.
            migrationBuilder.DropColumn(
                name: "Creator_ClientName",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "Creator_SynchronizationRole",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "IsEditable",
                table: "ResourceGroupTemplate");

            // Dropping a column also deletes any values stored in it.
            migrationBuilder.DropColumn(
                name: "Creator_ClientName",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "Creator_SynchronizationRole",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "IsEditable",
                table: "Resource");
        }
    }
}
