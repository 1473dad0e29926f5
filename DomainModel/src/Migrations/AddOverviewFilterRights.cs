/*
 * Adds an integer OverviewFilterRights column to the Role table and gives two roles, matched by
 * exact name, the value 11; rolling back removes the column.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20240418105738_AddOverviewFilterRights")]
    public partial class AddOverviewFilterRights : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Being non-nullable with default 0, existing rows receive 0, which every other role
            // keeps.
            migrationBuilder.AddColumn<int>(
                name: "OverviewFilterRights",
                table: "Role",
                type: "int",
                nullable: false,
                defaultValue: 0);

            // Must run after AddColumn; a name matching no row changes nothing and raises no
            // error.
            migrationBuilder.Sql(@"
                UPDATE Role
                SET OverviewFilterRights = 11
                WHERE Name = 'FüAss'
            ");

            migrationBuilder.Sql(@"
                UPDATE Role
                SET OverviewFilterRights = 11
                WHERE Name = 'S6'
            ");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards all stored values, including the 11s set in Up.
            migrationBuilder.DropColumn(
                name: "OverviewFilterRights",
                table: "Role");
        }
    }
}
