namespace DomainModel.Migrations
{
    using Microsoft.EntityFrameworkCore.Migrations;

    public partial class AddOrderForObjectCategory : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
