#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

using System;
using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260326135422_Ef202603261500")]
    /// <inheridoc />
    public partial class Ef202603261500 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheridoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys are dropped first, so the tables, indexes and columns they depend
            // on can be removed without constraint errors.
            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_MissionPriority_PriorityId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_OrganogramArea_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropForeignKey(
                name: "FK_OrganogramArea_Mission_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            // The child tables are dropped before ExternalOrder and Supplier; if ExternalOrder
            // went first, its dependents' foreign keys would block the drop.
            migrationBuilder.DropTable(
                name: "ExternalOrderDocument",
                schema: "public");

            migrationBuilder.DropTable(
                name: "ExternalOrderItem",
                schema: "public");

            migrationBuilder.DropTable(
                name: "MaterialRequestDocument",
                schema: "public");

            migrationBuilder.DropTable(
                name: "ExternalOrder",
                schema: "public");

            migrationBuilder.DropTable(
                name: "Supplier",
                schema: "public");

            // These indexes belong to columns dropped below, so they are removed first.
            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_PriorityId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "TargetQuantity",
                schema: "public",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "DeleteDate",
                schema: "public",
                table: "PredefinedMaterials");

            migrationBuilder.DropColumn(
                name: "MissionAsOrganogramAreaId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "OrganogramStockQuantity",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "PriorityId",
                schema: "public",
                table: "MaterialRequests");

            // Rows whose MaterialRequestId is null get the all-zeros Guid as the default so the
            // column can become NOT NULL, and no foreign key on MaterialRequestId is re-created
            // here.
            migrationBuilder.AlterColumn<Guid>(
                name: "MaterialRequestId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldNullable: true);

            // LandmarkObjectId is made NOT NULL before its foreign key is re-added below, and
            // nulls are filled with the all-zeros Guid as the default, so the key can only be
            // added if a LandmarkObject row with that Id exists.
            migrationBuilder.AlterColumn<Guid>(
                name: "LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                type: "uuid",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uuid",
                oldNullable: true);

            // The integer Priority column comes back with 0 on every existing row; the values that
            // PriorityId pointed to are not carried over, because PriorityId is dropped above.
            migrationBuilder.AddColumn<int>(
                name: "Priority",
                schema: "public",
                table: "MaterialRequests",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            // This key comes last, after the column is non-nullable, and it uses Restrict, so a
            // LandmarkObject that is still referenced cannot be deleted.
            migrationBuilder.AddForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                schema: "public",
                table: "OrderedMaterials",
                column: "LandmarkObjectId",
                principalSchema: "public",
                principalTable: "LandmarkObject",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
