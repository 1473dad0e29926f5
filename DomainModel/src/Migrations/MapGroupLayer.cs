/*
 * Entity Framework Core migration that lets map layers and predefined layers point to a group, and
 * lets predefined layer groups nest under a parent group and carry an auto-load flag. Up adds four
 * nullable columns and then a self-referencing foreign key on ParentId with its index. Down undoes
 * these steps in reverse order, removing the key and index before the columns.
 */
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1859

namespace Migrations
{
    /// <summary>
    /// Add MapGroup and connect MapLayer and MapLayerGroup.
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240816110419_MapGroupLayer")]
    public partial class MapGroupLayer : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // All four new columns are nullable, so existing rows get null and no default value is
            // needed.
            migrationBuilder.AddColumn<bool>(
                name: "LoadAutomaticallyOnMap",
                table: "MapPredefinedLayerGroup",
                type: "bit",
                nullable: true);

            // ParentId refers to Id in the same table, so groups form a tree; null marks a
            // top-level group.
            migrationBuilder.AddColumn<Guid>(
                name: "ParentId",
                table: "MapPredefinedLayerGroup",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "GroupId",
                table: "MapPredefinedLayer",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.AddColumn<Guid>(
                name: "GroupId",
                table: "MapLayer",
                type: "uniqueidentifier",
                nullable: true);

            // The index on ParentId speeds lookups of a group's children and is created before the
            // key that uses the column.
            migrationBuilder.CreateIndex(
                name: "IX_MapPredefinedLayerGroup_ParentId",
                table: "MapPredefinedLayerGroup",
                column: "ParentId");

            // With NoAction, deleting a group that still has child groups is rejected by the
            // database instead of cascading to the children.
            migrationBuilder.AddForeignKey(
                name: "FK_MapPredefinedLayerGroup_MapPredefinedLayerGroup_ParentId",
                table: "MapPredefinedLayerGroup",
                column: "ParentId",
                principalTable: "MapPredefinedLayerGroup",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key must be dropped before the index and the ParentId column it depends
            // on, or those drops fail.
            migrationBuilder.DropForeignKey(
                name: "FK_MapPredefinedLayerGroup_MapPredefinedLayerGroup_ParentId",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropIndex(
                name: "IX_MapPredefinedLayerGroup_ParentId",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "LoadAutomaticallyOnMap",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "ParentId",
                table: "MapPredefinedLayerGroup");

            // The GroupId columns have no index or key in this migration, so they can be dropped
            // directly.
            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "GroupId",
                table: "MapLayer");
        }
    }
}
