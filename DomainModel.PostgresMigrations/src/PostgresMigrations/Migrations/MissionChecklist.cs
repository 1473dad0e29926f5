/*
 * Extends the PostgreSQL schema by adding columns to three tables in the public schema, and
 * removes them again on rollback. Up adds an integer rights column to Role, three text columns to
 * MissionChecklistState and a boolean flag to Checklist. Down drops the same five columns.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260526145951_MissionChecklist")]
    public partial class MissionChecklist : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing Role rows receive 0. Without the default
            // value, PostgreSQL would refuse to add a NOT NULL column to a table that already
            // holds rows.
            migrationBuilder.AddColumn<int>(
                name: "ChecklistsRights",
                schema: "public",
                table: "Role",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            // This column and the next two are nullable text with no default, so existing
            // MissionChecklistState rows simply hold NULL in them.
            migrationBuilder.AddColumn<string>(
                name: "Description",
                schema: "public",
                table: "MissionChecklistState",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "MissionKeywords",
                schema: "public",
                table: "MissionChecklistState",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "Name",
                schema: "public",
                table: "MissionChecklistState",
                type: "text",
                nullable: true);

            // As with ChecklistsRights, the default value fills existing Checklist rows, here with
            // false, so the NOT NULL constraint can be applied.
            migrationBuilder.AddColumn<bool>(
                name: "IsMissionOnly",
                schema: "public",
                table: "Checklist",
                type: "boolean",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping a column discards whatever data it holds, so rolling back loses any values
            // written since Up ran. The five drops do not depend on one another, so their order
            // does not matter.
            migrationBuilder.DropColumn(
                name: "ChecklistsRights",
                schema: "public",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "Description",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "MissionKeywords",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "Name",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "IsMissionOnly",
                schema: "public",
                table: "Checklist");
        }
    }
}
