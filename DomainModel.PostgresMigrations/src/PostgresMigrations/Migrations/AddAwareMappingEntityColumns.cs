using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260930120002_AddAwareMappingEntityColumns")]
    public partial class AddAwareMappingEntityColumns : Migration
    {
        private static readonly string[] DateColumns =
        {
            "DateCreated",
            "DateModified",
            "DateInsertedInDatabase",
            "DateUpdatedInDatabase"
        };

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(name: "Name", schema: "public", table: "AwareMappings", type: "text", nullable: true);

            foreach (var column in DateColumns)
            {
                migrationBuilder.AddColumn<DateTime>(name: column, schema: "public", table: "AwareMappings", type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'");
            }
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(name: "Name", schema: "public", table: "AwareMappings");

            foreach (var column in DateColumns)
            {
                migrationBuilder.DropColumn(name: column, schema: "public", table: "AwareMappings");
            }
        }
    }
}
