/*
 * EF Core migration whose Up marks one Symbol row named 'Akute Gefahr durch' with PredefinedSymbol
 * 700.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230428112457_AlterDatabase38")]
    public partial class AlterDatabase38 : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The guard skips the update if any such row already has 700; otherwise TOP(1) changes
            // only one row, so duplicate names keep their old values.
            migrationBuilder.Sql(
$@"
            IF NOT EXISTS (SELECT Id FROM Symbol WHERE SymbolName = 'Akute Gefahr durch' AND PredefinedSymbol = {700})
                BEGIN
                    UPDATE TOP(1) Symbol SET PredefinedSymbol = {700} WHERE SymbolName = 'Akute Gefahr durch'
                END
            ");
        }
        /// <summary>
        /// Empty, so rollback keeps the updated value.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
