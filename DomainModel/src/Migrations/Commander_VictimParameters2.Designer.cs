#nullable disable

using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231128112825_Commander_VictimParameters2")]
    public partial class Commander_VictimParameters2 : Migration
    {

        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<int>(
            name: "HBlutdruck",
            table: "VictimParameters",
            type: "int",
            nullable: false,
            defaultValue: 0);

    migrationBuilder.AddColumn<int>(
        name: "LBlutdruck",
        table: "VictimParameters",
        type: "int",
        nullable: false,
        defaultValue: 0);


        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
                migrationBuilder.DropColumn(
                    name: "HBlutdruck",
                    table: "VictimParameters");
                migrationBuilder.DropColumn(
                    name: "LBlutdruck",
                    table: "VictimParameters");

        }

    }
}
