/*
 * Adds two columns to the Email table for DataEntitiesContext and drops them again on rollback;
 * Down removes exactly what Up adds.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250502112504_EfCX5-2565_ExchangeMailing")]
    public partial class EfCX52565_ExchangeMailing : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable, so existing rows keep NULL here.
            migrationBuilder.AddColumn<string>(
                name: "ConfigurationProps",
                table: "Email",
                type: "nvarchar(max)",
                nullable: true);

            // A non-null column needs a default, so every existing row gets 0 when it is added.
            migrationBuilder.AddColumn<int>(
                name: "EmailConfigurationType",
                table: "Email",
                type: "int",
                nullable: false,
                defaultValue: 0);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping discards any values stored in these columns.
            migrationBuilder.DropColumn(
                name: "ConfigurationProps",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "EmailConfigurationType",
                table: "Email");
        }
    }
}
