/*
 * Schema migration that adds a nullable integer SortingIndex column to both the OrganogramArea and
 * OrganogramAreaHistory tables, and drops both columns again when rolled back.
 */
#pragma warning disable CS0162
namespace Migrations
{
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using DomainModel;
    using Microsoft.EntityFrameworkCore.Migrations;
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240410132037_AddSortingIndexForOrganogramArea")]
    public partial class AddSortingIndexForOrganogramArea : Migration
    {
        /// <summary>
        /// The columns are nullable, so existing rows need no default and hold NULL until a sorting
        /// value is written.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
                name: "SortingIndex",
                table: "OrganogramAreaHistory",
                type: "int",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "SortingIndex",
                table: "OrganogramArea",
                type: "int",
                nullable: true);
        }

        /// <summary>
        /// Reverses Up by dropping the same two columns, so any stored sorting values are lost.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "SortingIndex",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "SortingIndex",
                table: "OrganogramArea");
        }
    }
}
#pragma warning restore CS0162
