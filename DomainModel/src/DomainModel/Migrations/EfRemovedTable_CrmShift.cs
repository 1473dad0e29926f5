#pragma warning disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241023125424_EfRemovedTable_CrmShift")]
    public partial class EfRemovedTable_CrmShift : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
#pragma warning restore
