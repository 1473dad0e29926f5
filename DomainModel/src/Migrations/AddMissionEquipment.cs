/*
 * An Entity Framework Core migration whose Down step reverts it by dropping the
 * MissionEquipmentResource and MissionEquipment tables.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    public partial class AddMissionEquipment : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }


        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // If MissionEquipmentResource holds a foreign key to MissionEquipment, it must be
            // dropped first, or the database would refuse the drop below.
            migrationBuilder.DropTable(
                name: "MissionEquipmentResource");

            migrationBuilder.DropTable(
                name: "MissionEquipment");
        }
    }
}
