/*
 * Entity Framework Core migration whose Up and Down steps are both empty, so it leaves the schema
 * unchanged.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class removesymbolsaddnewbasesymbols : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

		/// <summary>
		/// Reverting likewise runs no schema operations.
		/// </summary>
		protected override void Down(MigrationBuilder migrationBuilder)
		{
		}
    }
}
