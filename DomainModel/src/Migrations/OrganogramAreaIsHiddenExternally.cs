/*
 * Adds a required true/false IsHiddenExternally column to the OrganogramArea table with an index
 * on it, and Down removes both in reverse order.
 */
#pragma warning disable CS1591
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20230905094114_OrganogramAreaIsHiddenExternally")]
    public partial class OrganogramAreaIsHiddenExternally : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is not nullable, so the false default is what every existing row gets
            // when it is added.
            migrationBuilder.AddColumn<bool>(
           name: "IsHiddenExternally",
           table: "OrganogramArea",
           type: "bit",
           nullable: false,
           defaultValue: false);

            // The index name here must match the one dropped in Down.
            migrationBuilder.CreateIndex(
           name: "IX_OrganogramArea_IsHiddenExternally",
           table: "OrganogramArea",
           column: "IsHiddenExternally");

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The index goes first because SQL Server will not drop a column that an index still
            // uses.
            migrationBuilder.DropIndex(
           name: "IX_OrganogramArea_IsHiddenExternally",
           table: "OrganogramArea");

            migrationBuilder.DropColumn(
          name: "IsHiddenExternally",
          table: "OrganogramArea");
        }
    }
}
