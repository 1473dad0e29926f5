using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241119144722_Event_ClientName")]
    public partial class Event_ClientName : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
