using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221026112014_AlterDatabase23")]
    public partial class AlterDatabase23 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "CanSwitchCamera",
                table: "VideoStreamUrl",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.DropColumn(
                name: "ParentSid",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.AddColumn<string>(
                name: "ParentSids",
                table: "ActiveDirectoryGroupCache",
                type: "nvarchar(max)",
                nullable: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "ParentSids",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.AddColumn<string>(
                name: "ParentSid",
                table: "ActiveDirectoryGroupCache",
                type: "nvarchar(256)",
                maxLength: 256,
                nullable: true);

            migrationBuilder.DropColumn(
                name: "CanSwitchCamera",
                table: "VideoStreamUrl");
        }
    }
}
