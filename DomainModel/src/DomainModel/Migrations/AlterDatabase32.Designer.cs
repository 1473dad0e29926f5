using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230208132540_AlterDatabase32")]
    public partial class AlterDatabase32 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
