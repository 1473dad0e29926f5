/*
 * Schema migration that adds an optional TranslationDescription text column to the
 * TranslationOverwrites table and removes it again on rollback.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241118162948_add-translation-description")]
    public partial class addtranslationdescription : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The column is nullable, so existing rows get NULL and need no default value.
            migrationBuilder.AddColumn<string>(
                name: "TranslationDescription",
                table: "TranslationOverwrites",
                type: "nvarchar(max)",
                nullable: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Rolling back deletes every stored description along with the column.
            migrationBuilder.DropColumn(
                name: "TranslationDescription",
                table: "TranslationOverwrites");
        }
    }
}
