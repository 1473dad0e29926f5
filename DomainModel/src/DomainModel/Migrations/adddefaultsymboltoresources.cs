/*
 * Backfills a default SymbolId on Resource rows according to their ServiceType, using raw SQL in
 * the Up step of an Entity Framework Core migration; Down makes no change, so reverting keeps the
 * assigned ids.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250613152957_add-default-symbol-to-resources")]
    public partial class adddefaultsymboltoresources : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Each UPDATE touches only rows whose SymbolId is null, so symbols already set are
            // kept and rerunning changes nothing; ServiceType values 1 to 6 each get one fixed id,
            // other values stay null, and passing false keeps the batch inside the migration
            // transaction.
            migrationBuilder.Sql(@"UPDATE Resource SET SymbolId = 'cd4a0f4c-6b06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 1;
UPDATE Resource SET SymbolId = '393396bc-6b06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 5;
UPDATE Resource SET SymbolId = 'c110042a-6c06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 4;
UPDATE Resource SET SymbolId = '0c0afa73-6c06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 3;
UPDATE Resource SET SymbolId = '01d57184-6c06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 2;
UPDATE Resource SET SymbolId = '06da7597-6c06-f011-b6b2-8c3b4a017d4e' WHERE SymbolId IS NULL AND ServiceType = 6;", false);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {

        }
    }
}
