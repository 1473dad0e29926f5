/*
 * Marks the Department and Department Home symbol rows to skip initial synchronization, using raw
 * SQL rather than a schema change.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250610084228_Symbol_SkipInitialSynchronization")]
    public partial class Symbol_SkipInitialSynchronization : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Names must match exactly; other rows keep their flag, and if neither row exists
            // nothing changes.
            migrationBuilder.Sql(@"
                UPDATE [Symbol]
                SET [SkipInitialSynchronization] = 1
                WHERE [SymbolName] IN ('Department', 'Department Home')
        ");
        }

        /// <summary>
        /// Reverting changes nothing, so the flags stay as Up set them.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
        }
    }
}
