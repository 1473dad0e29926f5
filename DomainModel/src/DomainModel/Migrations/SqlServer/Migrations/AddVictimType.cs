/*
 * Adds two non-nullable bit columns, IsPSNV and IsTransportReady, to the SQL Server Victim table,
 * and Down drops both so the table returns to its earlier shape.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260625080137_AddVictimType")]
    public partial class AddVictimType : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Because the column is non-nullable, SQL Server needs a default to fill existing
            // Victim rows, so each of them starts with false.
            migrationBuilder.AddColumn<bool>(
                name: "IsPSNV",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);

            // Rows that exist before the migration get false here as well.
            migrationBuilder.AddColumn<bool>(
                name: "IsTransportReady",
                table: "Victim",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the column discards its stored values, so running Up again sets every row
            // back to false.
            migrationBuilder.DropColumn(
                name: "IsPSNV",
                table: "Victim");

            // Neither column depends on the other, so the order of the two drops has no effect.
            migrationBuilder.DropColumn(
                name: "IsTransportReady",
                table: "Victim");
        }
    }
}
