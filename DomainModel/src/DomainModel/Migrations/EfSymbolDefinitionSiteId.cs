/*
 * Adds a required SiteId column to SymbolDefinitions, indexes it and ties it to Site.Id with a
 * foreign key. Down undoes these three steps in reverse order.
 */
using System;
using static Common.Consts;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250312153851_EfSymbolDefinitionSiteId")]
    public partial class EfSymbolDefinitionSiteId : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows are filled with
            // SitesIds.CommandxSiteId. That Site row must already exist, or the foreign key added
            // below fails against the existing data.
            migrationBuilder.AddColumn<Guid>(
                name: "SiteId",
                table: "SymbolDefinitions",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: SitesIds.CommandxSiteId);

            migrationBuilder.CreateIndex(
                name: "IX_SymbolDefinitions_SiteId",
                table: "SymbolDefinitions",
                column: "SiteId");

            // Restrict stops a Site from being deleted while symbol definitions still point to it.
            migrationBuilder.AddForeignKey(
                name: "FK_SymbolDefinitions_Site_SiteId",
                table: "SymbolDefinitions",
                column: "SiteId",
                principalTable: "Site",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key and the index both depend on the column, so they are removed before
            // it is dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_SymbolDefinitions_Site_SiteId",
                table: "SymbolDefinitions");

            migrationBuilder.DropIndex(
                name: "IX_SymbolDefinitions_SiteId",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "SiteId",
                table: "SymbolDefinitions");
        }
    }
}
