/*
 * Replaces the two boolean SSL columns on the Email table with two integer secure-socket-option
 * columns, and reverses that change in Down. Up drops the old columns, adds the new ones, then
 * sets both to 2 for every existing row.
 */
using MiviZo.SymbolBuilder;
using DomainModel.Entitites;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220609090346_AlterDatabase15")]
    public partial class AlterDatabase15 : Migration
    {
        /// <summary>
        /// The old columns are dropped before the new ones are added, so their values are never
        /// read and every existing row ends up with 2 in both new columns, whatever its old
        /// setting.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                  name: "InboxSSL",
                  table: nameof(Email));

            migrationBuilder.DropColumn(
                  name: "SMTPSSL",
                  table: nameof(Email));

            // A non-nullable column needs a default so existing rows can be filled; this 0 is
            // overwritten by the update at 38.
            migrationBuilder.AddColumn<int>(
                 name: nameof(Email.InboxSecureSocketOption),
                 table: nameof(Email),
                 type: "int",
                 nullable: false,
                 defaultValue: 0);

            migrationBuilder.AddColumn<int>(
                name: nameof(Email.SMTPSecureSocketOption),
                table: nameof(Email),
                type: "int",
                nullable: false,
                defaultValue: 0);

            // These updates have no WHERE clause, so they change every row. The literal table name
            // Email is the same string that nameof(Email) yields above.
            migrationBuilder.Sql($"UPDATE Email SET {nameof(Email.InboxSecureSocketOption)} = 2");
            migrationBuilder.Sql($"UPDATE Email SET {nameof(Email.SMTPSecureSocketOption)} = 2");
        }

        /// <summary>
        /// Down brings back the bit columns as false on every row; the integer option values are
        /// not converted back.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                   name: nameof(Email.InboxSecureSocketOption),
                   table: nameof(Email));

            migrationBuilder.DropColumn(
                   name: nameof(Email.SMTPSecureSocketOption),
                   table: nameof(Email));

            migrationBuilder.AddColumn<bool>(
                 name: "InboxSSL",
                 table: nameof(Email),
                 type: "bit",
                 nullable: false,
                 defaultValue: false);

            migrationBuilder.AddColumn<bool>(
                name: "SMTPSSL",
                table: nameof(Email),
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
