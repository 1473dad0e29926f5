/*
 * Links CrmShiftSchedule rows to their Mission. Up indexes MissionId and adds a cascading foreign
 * key to Mission.Id, and Down removes both in reverse order.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250123131222_AddCrmShiftRelations")]
    public partial class AddCrmShiftRelations : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The index lets lookups and cascade deletes by MissionId avoid scanning the whole
            // table.
            migrationBuilder.CreateIndex(
                name: "IX_CrmShiftSchedule_MissionId",
                table: "CrmShiftSchedule",
                column: "MissionId");

            // Deleting a Mission also deletes its CrmShiftSchedule rows. Applying this fails if
            // any existing MissionId has no matching Mission Id.
            migrationBuilder.AddForeignKey(
                name: "FK_CrmShiftSchedule_Mission_MissionId",
                table: "CrmShiftSchedule",
                column: "MissionId",
                principalTable: "Mission",
                principalColumn: "Id",
                onDelete: ReferentialAction.Cascade);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The key is dropped before the index it may depend on.
            migrationBuilder.DropForeignKey(
                name: "FK_CrmShiftSchedule_Mission_MissionId",
                table: "CrmShiftSchedule");

            // Only the index goes. The MissionId column and its data stay.
            migrationBuilder.DropIndex(
                name: "IX_CrmShiftSchedule_MissionId",
                table: "CrmShiftSchedule");
        }
    }
}
