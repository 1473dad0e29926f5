/*
 * EF Core migration that adds a required boolean IsSTOMP column to SynchronizationConfiguration;
 * Down removes it, undoing Up.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250506113219_STOMPSettings")]
    public partial class STOMPSettings : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is non-nullable, so existing rows need the false default to be added.
            migrationBuilder.AddColumn<bool>(
                name: "IsSTOMP",
                table: "SynchronizationConfiguration",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping loses stored flag values, and reapplying Up resets every row to false.
            migrationBuilder.DropColumn(
                name: "IsSTOMP",
                table: "SynchronizationConfiguration");
        }
    }
}
