#nullable enable


using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20211001050802_AlterDatabase1")]
    public partial class AlterDatabase1 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        public AlterDatabase1()
            : base()
        {
        }
    }
}
