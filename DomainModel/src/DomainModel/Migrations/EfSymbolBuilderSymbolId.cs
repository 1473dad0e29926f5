using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class EfSymbolBuilderSymbolId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
