/*
 * Reverses an Entity Framework Core schema change by removing the District-to-Counties link, the
 * Address, City and Counties tables, and District's CountyId index and column.
 */
namespace Migrations;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;

public partial class AddAddresses : Microsoft.EntityFrameworkCore.Migrations.Migration
{
     protected override void Down(MigrationBuilder migrationBuilder)
    {
        // The foreign key goes first so that Counties can be dropped while District still holds
        // CountyId.
        migrationBuilder.DropForeignKey(
            name: "FK_District_Counties_CountyId",
            table: "District");

        migrationBuilder.DropTable(
            name: "Address");

        migrationBuilder.DropTable(
            name: "City");

        migrationBuilder.DropTable(
            name: "Counties");

        // The index is removed before the CountyId column it covers.
        migrationBuilder.DropIndex(
            name: "IX_District_CountyId",
            table: "District");

        migrationBuilder.DropColumn(
            name: "CountyId",
            table: "District");
    }

}
