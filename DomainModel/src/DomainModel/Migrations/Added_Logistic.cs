/*
 * Reverses the logistics schema change: the Down step drops six tables and then removes the
 * LogisticsRights column from the Role table.
 */
#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    public partial class Added_Logistic : Migration
    {
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Dropping a table discards every row it holds, so rolling back loses all logistics
            // data stored in these tables.
            migrationBuilder.DropTable(
                name: "MaterialRequestHistory");

            migrationBuilder.DropTable(
                name: "OrderedMaterials");

            migrationBuilder.DropTable(
                name: "StockItems");

            migrationBuilder.DropTable(
                name: "RequestedMaterials");

            migrationBuilder.DropTable(
                name: "MaterialRequests");

            migrationBuilder.DropTable(
                name: "PredefinedMaterials");

            // The Role table itself stays; only this column and its stored values are removed.
            migrationBuilder.DropColumn(
                name: "LogisticsRights",
                table: "Role");
        }
    }
}
