/*
 * Migration that sets an extra message-task rights bit on roles with a particular function bit,
 * and adds a nullable Mobile text column to OrganogramArea.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Data.SqlClient;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20221109142522_AlterDatabase24")]
    public partial class AlterDatabase24 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Functions & 128 is either 0 or 128, so the test holds only when that bit is set; for
            // example, Functions 130 turns MessageTasksRights 1 into 33.
            migrationBuilder.Sql($@"UPDATE Role SET MessageTasksRights = MessageTasksRights | {32} WHERE Functions & {128} > 1");
            // Being nullable, existing rows get NULL with no default.
            migrationBuilder.AddColumn<string>(
                name: "Mobile",
                table: "OrganogramArea",
                type: "nvarchar(max)",
                nullable: true);
        }
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Only the column is removed; rights bits set by Up stay in place.
            migrationBuilder.DropColumn(
                name: "Mobile",
                table: "OrganogramArea");
        }
    }
}
