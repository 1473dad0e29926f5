/*
 * Entity Framework Core migration that adds a required HasFmsHistory bit column to MissionResource
 * in Up and drops it again in Down.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250915084638_AddedFlagForFmsHistory")]
    public partial class AddedFlagForFmsHistory : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, existing rows need a value when it is added, so
            // every current row is set to true.
            migrationBuilder.AddColumn<bool>(
                name: "HasFmsHistory",
                table: "MissionResource",
                type: "bit",
                nullable: false,
                defaultValue: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards the stored flags, so running Up again resets every row
            // to true.
            migrationBuilder.DropColumn(
                name: "HasFmsHistory",
                table: "MissionResource");
        }
    }
}
