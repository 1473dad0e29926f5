using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20240902075729_MissionHistory_Role")]
    public partial class MissionHistory_Role : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<Guid>(
                name: "RoleId",
                table: "MissionHistory",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_RoleId",
                table: "MissionHistory",
                column: "RoleId");

            migrationBuilder.AddForeignKey(
                name: "FK_MissionHistory_Role_RoleId",
                table: "MissionHistory",
                column: "RoleId",
                principalTable: "Role",
                principalColumn: "Id",
                onDelete: ReferentialAction.NoAction);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropForeignKey(
                name: "FK_MissionHistory_Role_RoleId",
                table: "MissionHistory");

            migrationBuilder.DropIndex(
                name: "IX_MissionHistory_RoleId",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "RoleId",
                table: "MissionHistory");
        }
    }
}
