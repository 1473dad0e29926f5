#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250310131251_SpecialEqupment_Added_ExternalId")]
    public partial class SpecialEqupment_Added_ExternalId : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

    }
}
