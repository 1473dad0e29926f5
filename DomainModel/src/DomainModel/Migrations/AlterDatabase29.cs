using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221228144257_AlterDatabase29")]
    public partial class AlterDatabase29 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
