using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations.SqlServer.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260513140920_UpdateHubColumns")]
    public partial class UpdateHubColumns : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
