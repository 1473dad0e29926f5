/*
 * Entity Framework Core migration that adds a required integer CockpitRights column to the Role
 * table and drops it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable

namespace Migrations
{
    [DbContext(typeof(DomainModel.DataEntitiesContext))]
    [Migration("20231107155126_add-cockpit-role")]
    public partial class addcockpitrole : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing Role rows are filled with the default 1.
            migrationBuilder.AddColumn<int>(
                name: "CockpitRights",
                table: "Role",
                type: "int",
                nullable: false,
                defaultValue: 1);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back discards every stored CockpitRights value.
            migrationBuilder.DropColumn(
                name: "CockpitRights",
                table: "Role");
        }
    }
}
