/*
 * Links extended property values to mission resource personnel and registers a "Function" property
 * for that entity. Up adds a nullable SQL Server uniqueidentifier column to
 * EntityExtendedProperty, indexes it, ties it to MissionResourcePersonnel.Id with a foreign key,
 * and then seeds one ExtendedProperty row. Down undoes the schema changes in reverse order.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;


#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231213110027_Commander_MissionResourcePersonExtendedProperty")]
    public partial class Commander_MissionResourcePersonExtendedProperty : Migration
    {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows get NULL and still satisfy the foreign key added below.
            migrationBuilder.AddColumn<Guid>(
                name: "MissionResourcePersonnelId",
                table: "EntityExtendedProperty",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_EntityExtendedProperty_MissionResourcePersonnelId",
                table: "EntityExtendedProperty",
                column: "MissionResourcePersonnelId");

            //---FK-- 
            migrationBuilder.AddForeignKey(
              name: "FK_EntityExtendedProperty_MissionResourcePersonnel_MissionResourcePersonnelId",
              table: "EntityExtendedProperty",
              column: "MissionResourcePersonnelId",
              principalTable: "MissionResourcePersonnel",
              principalColumn: "Id",
              onDelete: ReferentialAction.NoAction);

            // The Id comes from Guid.NewGuid() when Up runs, so each database gets a different Id
            // for this row. SiteId is a member of this class and is not set within this method.
            migrationBuilder.InsertData(
                table: "ExtendedProperty",
                columns: new[] { "Id", "Name", "Module", "SiteId", "StringSeperatedValues" },
                values: new object[,]
                {
                    { Guid.NewGuid(), "Function", "DomainModel.Entitites.MissionResourcePersonnel", SiteId, string.Empty }
                });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign key goes first, because the column cannot be dropped while a constraint
            // still references it.
            migrationBuilder.DropForeignKey(
                name: "FK_EntityExtendedProperty_MissionResourcePersonnel_MissionResourcePersonnelId",
                table: "EntityExtendedProperty");

            // The index also references the column, so it is dropped before the column.
            migrationBuilder.DropIndex(
                name: "IX_EntityExtendedProperty_MissionResourcePersonnelId",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "MissionResourcePersonnelId",
                table: "EntityExtendedProperty");
        }
    }
}
