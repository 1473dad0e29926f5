/*
 * Entity Framework Core migration that removes the unique index on LandmarkObject's Name and
 * SiteId when applied, and restores it when rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230804140202_RemoveLandmarkobjectNameSiteIndex")]
    /// <inheritdoc />
    public partial class RemoveLandmarkobjectNameSiteIndex : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Once this index is dropped, the database no longer rejects two LandmarkObject rows
            // with the same Name and SiteId.
            migrationBuilder.DropIndex(
                name: "IX_LandmarkObject_Name_SiteId",
                table: "LandmarkObject");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The restored index covers only rows whose DeleteDate is null, so soft-deleted rows
            // may repeat a name. Creating it fails if active rows already share a Name and SiteId.
            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_Name_SiteId",
                table: "LandmarkObject",
                columns: new[] { "Name", "SiteId" },
                filter: "DeleteDate IS NULL",
                unique: true);
        }
    }
}
