/*
 * An Entity Framework Core migration that adds a required ResourceType column to the
 * MissionResourceType table in Up and removes it again in Down.
 */
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DomainModel;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class Added_MissionResourceType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-Unicode and at most 30 characters. Because it is not nullable,
            // defaultValueSql supplies a value for rows that already exist, so the column can be
            // added to a table that holds data.
            migrationBuilder.AddColumn<string>(
                name: "ResourceType",
                table: "MissionResourceType",
                unicode: false,
                maxLength: 30,
                nullable: false,
                defaultValueSql: "(N'')");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Reverting drops the column along with any values stored in it.
            migrationBuilder.DropColumn(
                name: "ResourceType",
                table: "MissionResourceType");
        }
    }
}
