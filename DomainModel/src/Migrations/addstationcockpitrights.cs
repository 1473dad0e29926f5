/*
 * Entity Framework Core migration that adds a required integer StationCockpitRights column to the
 * Role table, and removes it again on rollback.
 */
#region

using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#endregion

#pragma warning disable CS1591
namespace Migrations;

[DbContext(typeof(DataEntitiesContext))]
[Migration("20241004140831_add-station-cockpit-rights")]
public partial class addstationcockpitrights : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
        // Because the column is non-nullable, existing Role rows need a value, so each one gets 1.
        migrationBuilder.AddColumn<int>(
            "StationCockpitRights", 
            "Role",
            type: "int",
            nullable: false,
            defaultValue: 1);
    }

    protected override void Down(MigrationBuilder migrationBuilder)
    {
        // Dropping the column discards every stored value, so reapplying Up resets all rows to 1.
        migrationBuilder.DropColumn("StationCockpitRights", "Role");
    }
}
#pragma warning restore CS1591
