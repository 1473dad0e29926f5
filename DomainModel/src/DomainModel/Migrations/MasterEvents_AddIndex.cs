/*
 * Entity Framework Core migration that adds one single-column index on each of two synchronization
 * tables' publish-date columns, and removes both on rollback. Down drops the same index names that
 * Up creates.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250114121128_MasterEvents_AddIndex")]
    public partial class MasterEvents_AddIndex : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // CreateIndex is not given unique: true, so the index is non-unique and rows may share
            // a PublishDate.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterEvents_PublishDate",
                table: "SynchronizationMasterEvents",
                column: "PublishDate");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_LastPublishedDate",
                table: "SynchronizationMasterClientMissions",
                column: "LastPublishedDate");

        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The name and table must match those passed to CreateIndex in Up, or the rollback
            // cannot find the index to drop.
            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterEvents_PublishDate",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterClientMissions_LastPublishedDate",
                table: "SynchronizationMasterClientMissions");

        }
    }
}
