using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20251111103305_Added_SendToElsFlag")]
    public partial class Added_SendToElsFlag : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
