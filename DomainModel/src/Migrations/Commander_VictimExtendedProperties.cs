using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DomainModel;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20231206140739_Commander_VictimExtendedProperties")]
    public partial class Commander_VictimExtendedProperties : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
