using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260330151222_EfSqlSessionTables")]
    public partial class EfSqlSessionTables : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
