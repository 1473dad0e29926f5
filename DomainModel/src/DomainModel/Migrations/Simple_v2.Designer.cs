#pragma warning disable CA1861
using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.Migrations
{
    public partial class Simple_v2 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_MissionPriority_PriorityId",
                table: "MaterialRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_MaterialRequests_OrganogramArea_OrganogramAreaId",
                table: "MaterialRequests");

            migrationBuilder.DropForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                table: "OrderedMaterials");

            migrationBuilder.DropTable(
                name: "ExternalOrderDocument");

            migrationBuilder.DropTable(
                name: "ExternalOrderItem");

            migrationBuilder.DropTable(
                name: "MaterialRequestDocument");

            migrationBuilder.DropTable(
                name: "ExternalOrder");

            migrationBuilder.DropTable(
                name: "Supplier");

            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_OrganogramAreaId",
                table: "MaterialRequests");

            migrationBuilder.DropIndex(
                name: "IX_MaterialRequests_PriorityId",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "TargetQuantity",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "DeleteDate",
                table: "PredefinedMaterials");

            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "OrganogramStockQuantity",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "OrganogramAreaId",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "PriorityId",
                table: "MaterialRequests");

            migrationBuilder.Sql("DELETE FROM [OrderedMaterials] WHERE [MaterialRequestId] IS NULL OR [LandmarkObjectId] IS NULL");

            migrationBuilder.AlterColumn<Guid>(
                name: "MaterialRequestId",
                table: "OrderedMaterials",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            migrationBuilder.AlterColumn<Guid>(
                name: "LandmarkObjectId",
                table: "OrderedMaterials",
                type: "uniqueidentifier",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"),
                oldClrType: typeof(Guid),
                oldType: "uniqueidentifier",
                oldNullable: true);

            migrationBuilder.AddColumn<int>(
                name: "Priority",
                table: "MaterialRequests",
                type: "int",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddForeignKey(
                name: "FK_OrderedMaterials_LandmarkObject_LandmarkObjectId",
                table: "OrderedMaterials",
                column: "LandmarkObjectId",
                principalTable: "LandmarkObject",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
