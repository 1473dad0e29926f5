/*
 * Reverts an Entity Framework Core migration: its Down step drops the SymbolCombined table, then
 * the SymbolItem table.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

/// <inheritdoc />
public partial class SymbolBuilder : Migration
{
    /// <inheritdoc />
    protected override void Down(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropTable(
            name: "SymbolCombined");

        migrationBuilder.DropTable(
            name: "SymbolItem");
    }
}
