/*
 * Removes the ElsMissionId link from ElsMissionTakeOverHistory rows to Mission in Up, and Down
 * restores it by reversing Up's steps in the opposite order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using System;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250212152405_remove-els-mission-from-elsmissionhistory")]
    public partial class removeelsmissionfromelsmissionhistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The foreign key must go before the column, because a column under a constraint
            // cannot be dropped.
            migrationBuilder.DropForeignKey(
                name: "FK_ElsMissionTakeOverHistory_Mission_ElsMissionId",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropIndex(
                name: "IX_ElsMissionTakeOverHistory_ElsMissionId",
                table: "ElsMissionTakeOverHistory");

            // Any stored mission links are lost here, and Down cannot bring them back.
            migrationBuilder.DropColumn(
                name: "ElsMissionId",
                table: "ElsMissionTakeOverHistory");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The column is nullable so rows that already exist can take it without a value; they
            // all come back null.
            migrationBuilder.AddColumn<Guid>(
                name: "ElsMissionId",
                table: "ElsMissionTakeOverHistory",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_ElsMissionTakeOverHistory_ElsMissionId",
                table: "ElsMissionTakeOverHistory",
                column: "ElsMissionId");

            // With cascade, deleting a Mission would also delete the history rows that point to
            // it.
            migrationBuilder.AddForeignKey(
                name: "FK_ElsMissionTakeOverHistory_Mission_ElsMissionId",
                table: "ElsMissionTakeOverHistory",
                column: "ElsMissionId",
                principalTable: "Mission",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }
    }
}
