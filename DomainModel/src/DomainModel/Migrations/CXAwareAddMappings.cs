using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.Migrations
{
    public partial class CXAwareAddMappings : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }


    }
}
