/*
 * Adds a nullable ResourceType reference to each MissionResource row and fills it from the linked
 * Resource. Up creates the column, then its index and foreign key, then copies the values; Down
 * removes the same objects in reverse order.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250711125459_Added_MissionResourceType")]
    public partial class Added_MissionResourceType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows can take the new column without a default value.
            migrationBuilder.AddColumn<Guid>(
                name: "ResourceTypeId",
                table: "MissionResource",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_ResourceTypeId",
                table: "MissionResource",
                column: "ResourceTypeId");

            // SetNull clears this column, rather than deleting mission resources, when their
            // resource type is deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_MissionResource_ResourceType_ResourceTypeId",
                table: "MissionResource",
                column: "ResourceTypeId",
                principalTable: "ResourceType",
                principalColumn: "Id",
                onDelete: ReferentialAction.SetNull);
            
            // Runs after the foreign key exists, so copied values must match existing ResourceType
            // ids; suppressTransaction false keeps it inside the migration's transaction.
            migrationBuilder.Sql(@"UPDATE MissionResource
SET ResourceTypeId = r.ResourceTypeId
FROM MissionResource mr INNER JOIN Resource r ON mr.ResourceId = r.Id", suppressTransaction: false);
        }
 
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key is dropped first because it depends on the column dropped below.
            migrationBuilder.DropForeignKey(
                name: "FK_MissionResource_ResourceType_ResourceTypeId",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_ResourceTypeId",
                table: "MissionResource");

            // Dropping the column discards the copied type values.
            migrationBuilder.DropColumn(
                name: "ResourceTypeId",
                table: "MissionResource");
        }
    }
}
