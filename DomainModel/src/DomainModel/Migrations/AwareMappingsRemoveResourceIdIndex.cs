/*
 * Entity Framework Core migration whose Up drops the unique, filtered index on
 * AwareMappings.ResourceId and whose Down recreates it exactly.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20260127180312_AwareMappingsRemoveResourceIdIndex")]
    public partial class AwareMappingsRemoveResourceIdIndex : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // After this, the database no longer rejects two rows sharing a non-null ResourceId.
            migrationBuilder.DropIndex(
                name: "IX_AwareMappings_ResourceId",
                table: "AwareMappings");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back fails if duplicate non-null ResourceId values were stored after Up ran;
            // the filter leaves nulls exempt from uniqueness.
            migrationBuilder.CreateIndex(
                name: "IX_AwareMappings_ResourceId",
                table: "AwareMappings",
                column: "ResourceId",
                unique: true,
                filter: "[ResourceId] IS NOT NULL");
        }
    }
}
