using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <summary>
    /// AwareMappings.CreatedById (NOT NULL, no default) is not mapped by AwareMapping, so every insert of a mapping
    /// failed; the column goes, as the entity maps it.
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260930120004_DropAwareMappingCreatedById")]
    public partial class DropAwareMappingCreatedById : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "CreatedById", schema: "public", table: "AwareMappings");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<Guid>(name: "CreatedById", schema: "public", table: "AwareMappings", type: "uuid", nullable: false, defaultValue: Guid.Empty);
        }
    }
}
