/*
 * An EF Core migration that switches Victim's reference from Building to LandmarkObject, and drops
 * the Building and MissionHospitalCapacity tables.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220420131427_AlterDatabase11")]
    public partial class AlterDatabase11 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // This foreign key references Building, so it has to be removed before that table can
            // be dropped.
            migrationBuilder.DropForeignKey("FK_Victim_Building_BuildingId", table: "Victim");

            migrationBuilder.DropTable("MissionHospitalCapacity");

            migrationBuilder.DropTable("Building");

            // Old building ids are cleared so they aren't checked against LandmarkObject when the
            // new foreign key is added.
            migrationBuilder.Sql("UPDATE Victim SET BuildingId = NULL");
            migrationBuilder.RenameColumn(
                name: "BuildingId",
                table: "Victim",
                newName: "LandmarkObjectId");

            migrationBuilder.RenameIndex(
                name: "IX_Victim_BuildingId",
                table: "Victim",
                newName: "IX_Victim_LandmarkObjectId");

            // Restrict stops a LandmarkObject from being deleted while a Victim still references
            // it.
            migrationBuilder.AddForeignKey(
                name: "FK_Victim_LandmarkObject_LandmarkObjectId",
                table: "Victim",
                column: "LandmarkObjectId",
                principalTable: "LandmarkObject",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);
        }
    }
}
