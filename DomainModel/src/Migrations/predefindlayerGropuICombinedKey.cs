/*
 * Entity Framework Core migration that makes each Name, GroupId and SiteId combination in
 * MapPredefinedLayer unique among rows that have a group; Down reverses it.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240822135203_predefindlayerGropuICombinedKey")]
    public partial class predefindlayerGropuICombinedKey : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The filter leaves rows with a null GroupId out of the check, so two ("Roads", null,
            // 5) rows may coexist, while two ("Roads", 3, 5) rows are rejected.
            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayer_Name_GroupId_SiteId",
                table: "MapPredefinedLayer",
                columns: new[] { "Name", "GroupId", "SiteId" },
                unique: true,
                filter: "[GroupId] IS NOT NULL");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The index is dropped by name, so this name must match the one created in Up.
            migrationBuilder.DropIndex(
                name: "IX_MapPredefinedLayer_Name_GroupId_SiteId",
                table: "MapPredefinedLayer");
        }
    }
}
