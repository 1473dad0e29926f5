using DomainModel;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240408144433_AddMANVsTable")]
    public partial class AddMANVsTable : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }
    }
}
