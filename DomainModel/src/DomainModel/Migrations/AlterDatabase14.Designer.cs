using System;
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220525133100_AlterDatabase14")]
    public partial class AlterDatabase14 : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<bool>(
                name: "AlarmState",
                table: "ResourceTelemetryData",
                type: "bit",
                nullable: false,
                defaultValue: false);

            migrationBuilder.CreateTable(
                name: "VideoStreamUrl",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uniqueidentifier", nullable: false, defaultValueSql: "newsequentialid()"),
                    ExternalId = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Name = table.Column<string>(type: "nvarchar(250)", maxLength: 250, nullable: true),
                    CreatedTime = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    LastUpdateTime = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    LocalCreatedTime = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    LocalLastUpdateTime = table.Column<DateTime>(type: "datetime2", nullable: false, defaultValueSql: "getutcdate()"),
                    SiteId = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    PollingAddress = table.Column<string>(type: "nvarchar(400)", maxLength: 400, nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_VideoStreamUrl", x => x.Id);
                    table.ForeignKey(
                        name: "FK_VideoStreamUrl_Site_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_Name_SiteId",
                table: "VideoStreamUrl",
                columns: new[] { "Name", "SiteId" },
                unique: true);

            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                table: "VideoStreamUrl",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "ExternalId != ''");

            migrationBuilder.AddColumn<Guid>(
                name: "CreatorUserId",
                table: "Message",
                type: "uniqueidentifier",
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_Message_CreatorUserId",
                table: "Message",
                column: "CreatorUserId");

            migrationBuilder.AddForeignKey(
                name: "FK_Message_User_CreatorUserId",
                table: "Message",
                column: "CreatorUserId",
                principalTable: "User",
                principalColumn: "Id",
                onDelete: ReferentialAction.Restrict);

            migrationBuilder.AddColumn<string>(
                name: "DisplayName",
                table: "ActiveDirectoryUserCache",
                type: "nvarchar(256)",
                maxLength: 256,
                nullable: true);

            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryUserCache_Login",
                table: "ActiveDirectoryUserCache",
                column: "Login",
                unique: true);
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(
                name: "IX_ActiveDirectoryUserCache_Login",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "DisplayName",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropForeignKey(
                name: "FK_Message_User_CreatorUserId",
                table: "Message");

            migrationBuilder.DropIndex(
                name: "IX_Message_CreatorUserId",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "CreatorUserId",
                table: "Message");

            migrationBuilder.DropTable(
                name: "VideoStreamUrl");

            migrationBuilder.DropColumn(
                name: "AlarmState",
                table: "ResourceTelemetryData");
        }
    }
}
