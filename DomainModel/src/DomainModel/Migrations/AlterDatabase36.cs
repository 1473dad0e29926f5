/*
 * Converts SynchronizationConfiguration's IsSslEnabled flag into an integer mode column and
 * replaces Role's EmailIsSSL flag with an integer column set to one fixed value.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230412124356_AlterDatabase36")]
    public partial class AlterDatabase36 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Nullable at first so existing rows accept it before the UPDATE fills them.
            migrationBuilder.AddColumn<int>(
                name: "ConnectionEncryptionMode",
                table: "SynchronizationConfiguration",
                type: "int",
                nullable: true);
            
            // IsSslEnabled=1 maps to 2; anything else, NULL included, maps to 1.
            migrationBuilder.Sql($@"
                UPDATE SynchronizationConfiguration 
                SET ConnectionEncryptionMode = CASE WHEN IsSslEnabled=1
                    THEN {2}
                    ELSE {1}
                END;
            ");
            
            // Dropped only after the UPDATE, which reads it.
            migrationBuilder.DropColumn(
                name: "IsSslEnabled",
                table: "SynchronizationConfiguration");

            // Tightened to non-nullable once every row holds a value.
            migrationBuilder.AlterColumn<int>(
                name: "ConnectionEncryptionMode",
                table: "SynchronizationConfiguration",
                type: "int",
                nullable: false);
            
            migrationBuilder.AddColumn<int>(
                name: "SslServerConnectionEncryptionMode",
                table: "SynchronizationConfiguration",
                type: "int",
                nullable: true);

            migrationBuilder.RenameColumn(
                name: "SslServerCertificatePassword",
                table: "SynchronizationConfiguration",
                newName: "SslServerCertificateKeyPassword");

            // Dropped before its replacement exists, so old values are not carried over.
            migrationBuilder.DropColumn(
                name: "EmailIsSSL",
                table: "Role");

            migrationBuilder.AddColumn<int>(
                name: "EmailSecureSocketOption",
                table: "Role",
                type: "int",
                nullable: false,
                defaultValue: 0);
            
            
            // Overwrites the default 0 with 2 on every existing row.
            migrationBuilder.Sql($"UPDATE Role SET EmailSecureSocketOption = {2}");
        }
    }
}
