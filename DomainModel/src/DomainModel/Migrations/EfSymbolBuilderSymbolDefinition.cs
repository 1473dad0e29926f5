#nullable disable
#pragma warning disable MA0151
#pragma warning disable CA1319
#pragma warning disable CA1502
#pragma warning disable CA1861
#pragma warning disable MA0010
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations;

public partial class EfSymbolBuilderSymbolDefinition : Migration
{
    protected override void Up(MigrationBuilder migrationBuilder)
    {
    }

    /// <summary>
    ///     Constructs the EfSymbolBuilderSymbolDefinition migration.
    /// </summary>
    public EfSymbolBuilderSymbolDefinition()
    { }
}
