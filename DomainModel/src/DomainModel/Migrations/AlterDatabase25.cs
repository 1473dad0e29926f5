using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.SqlServer.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DomainModel;

#nullable disable

namespace DomainModel.Migrations
{
    public partial class AlterDatabase25 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
