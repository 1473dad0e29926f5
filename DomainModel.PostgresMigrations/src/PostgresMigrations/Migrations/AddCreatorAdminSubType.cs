/*
 * Adds a nullable integer column named Creator_CreatorAdminType to the ResourceGroupTemplate and
 * Resource tables in the public schema. Down removes both columns again, which reverses Up.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DomainModel;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260626105930_AddCreatorAdminSubType")]
    public partial class AddCreatorAdminSubType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is nullable, rows that already exist get NULL, so no default
            // value is needed and the column can be added to a table that already holds data.
            migrationBuilder.AddColumn<int>(
                name: "Creator_CreatorAdminType",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "integer",
                nullable: true);

            // Gives the Resource table the same column name, type and nullability as
            // ResourceGroupTemplate.
            migrationBuilder.AddColumn<int>(
                name: "Creator_CreatorAdminType",
                schema: "public",
                table: "Resource",
                type: "integer",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column deletes any values stored in it, so rolling back loses that
            // data.
            migrationBuilder.DropColumn(
                name: "Creator_CreatorAdminType",
                schema: "public",
                table: "ResourceGroupTemplate");

            // Removes the second column added by Up, leaving both tables without it.
            migrationBuilder.DropColumn(
                name: "Creator_CreatorAdminType",
                schema: "public",
                table: "Resource");
        }
    }
}
