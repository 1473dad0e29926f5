/*
 * Switches the foreign key from ExternalOrderItem.ExternalOrderId to ExternalOrder.Id in the
 * public schema so that deleting an order also deletes its items, and puts back the rule that
 * blocks such deletes when rolled back.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260330145842_EfPgM2603301700")]
    public partial class EfPgM2603301700 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The drop has to come first, because the new constraint reuses the same name and
            // adding it while the old one exists would fail.
            migrationBuilder.DropForeignKey(
                name: "FK_ExternalOrderItem_ExternalOrder_ExternalOrderId",
                table: "ExternalOrderItem",
                schema: "public");

            // With Cascade, the database removes every ExternalOrderItem row that references a
            // deleted ExternalOrder row.
            migrationBuilder.AddForeignKey(
                name: "FK_ExternalOrderItem_ExternalOrder_ExternalOrderId",
                table: "ExternalOrderItem",
                column: "ExternalOrderId",
                principalTable: "ExternalOrder",
                schema: "public",
                principalSchema: "public",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_ExternalOrderItem_ExternalOrder_ExternalOrderId",
                table: "ExternalOrderItem",
                schema: "public");

            // Restrict makes deleting an ExternalOrder fail while any item still references it;
            // items already removed by a cascade are not restored.
            migrationBuilder.AddForeignKey(
                name: "FK_ExternalOrderItem_ExternalOrder_ExternalOrderId",
                table: "ExternalOrderItem",
                column: "ExternalOrderId",
                principalTable: "ExternalOrder",
                schema: "public",
                principalSchema: "public",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
