using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DocumentArchive.Providers.SqlServer.Migrations.Postgres
{
    /// <inheritdoc />
    public partial class InitialDocumentArchive : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.CreateTable(
                name: "Sites",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    Code = table.Column<string>(type: "text", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Sites", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "Directories",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    FileCategory = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: false),
                    UseOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    MainDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    ParentDirectoryNodeId = table.Column<Guid>(type: "uuid", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Directories", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Directories_Directories_ParentDirectoryNodeId",
                        column: x => x.ParentDirectoryNodeId,
                        principalTable: "Directories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                    table.ForeignKey(
                        name: "FK_Directories_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "Files",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    FileCategory = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: false),
                    Extension = table.Column<string>(type: "text", nullable: false),
                    MimeType = table.Column<string>(type: "text", nullable: false),
                    SizeBytes = table.Column<long>(type: "bigint", nullable: false),
                    IsFavourite = table.Column<bool>(type: "boolean", nullable: false),
                    CreatedByUserId = table.Column<Guid>(type: "uuid", nullable: false),
                    CreatedByUserName = table.Column<string>(type: "text", nullable: true),
                    Completed = table.Column<int>(type: "integer", nullable: false),
                    GeneratingShareEventsCompleted = table.Column<bool>(type: "boolean", nullable: false),
                    MainDepartmentId = table.Column<Guid>(type: "uuid", nullable: true),
                    MissionId = table.Column<Guid>(type: "uuid", nullable: true),
                    ShowToUserOnMap = table.Column<bool>(type: "boolean", nullable: false),
                    ParentDirectoryNodeId = table.Column<Guid>(type: "uuid", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Files", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Files_Directories_ParentDirectoryNodeId",
                        column: x => x.ParentDirectoryNodeId,
                        principalTable: "Directories",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_Files_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "FileContent",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    FileCategory = table.Column<Guid>(type: "uuid", nullable: false),
                    Content = table.Column<byte[]>(type: "bytea", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FileContent", x => x.Id);
                    table.ForeignKey(
                        name: "FK_FileContent_Files_Id",
                        column: x => x.Id,
                        principalTable: "Files",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FileContent_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateTable(
                name: "FileThumbnails",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DateCreated = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    DateModified = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false),
                    FileCategory = table.Column<Guid>(type: "uuid", nullable: false),
                    Name = table.Column<string>(type: "text", nullable: true),
                    MimeType = table.Column<string>(type: "text", nullable: true),
                    SizeBytes = table.Column<long>(type: "bigint", nullable: false),
                    ImageWidth = table.Column<int>(type: "integer", nullable: false),
                    ImageHeight = table.Column<int>(type: "integer", nullable: false),
                    Content = table.Column<byte[]>(type: "bytea", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_FileThumbnails", x => x.Id);
                    table.ForeignKey(
                        name: "FK_FileThumbnails_Files_Id",
                        column: x => x.Id,
                        principalTable: "Files",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    table.ForeignKey(
                        name: "FK_FileThumbnails_Sites_SiteId",
                        column: x => x.SiteId,
                        principalTable: "Sites",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            migrationBuilder.CreateIndex(
                name: "IX_Directories_Name_FileCategory_SiteId",
                table: "Directories",
                columns: new[] { "Name", "FileCategory", "SiteId" },
                unique: true,
                filter: "\"ParentDirectoryNodeId\" IS NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Directories_Name_ParentDirectoryNodeId_FileCategory_SiteId",
                table: "Directories",
                columns: new[] { "Name", "ParentDirectoryNodeId", "FileCategory", "SiteId" },
                unique: true,
                filter: "\"ParentDirectoryNodeId\" IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Directories_ParentDirectoryNodeId",
                table: "Directories",
                column: "ParentDirectoryNodeId");

            migrationBuilder.CreateIndex(
                name: "IX_Directories_SiteId",
                table: "Directories",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_FileContent_SiteId",
                table: "FileContent",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Files_Name_Extension_FileCategory_SiteId",
                table: "Files",
                columns: new[] { "Name", "Extension", "FileCategory", "SiteId" },
                unique: true,
                filter: "\"ParentDirectoryNodeId\" IS NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Files_Name_Extension_ParentDirectoryNodeId_FileCategory_Sit~",
                table: "Files",
                columns: new[] { "Name", "Extension", "ParentDirectoryNodeId", "FileCategory", "SiteId" },
                unique: true,
                filter: "\"ParentDirectoryNodeId\" IS NOT NULL");

            migrationBuilder.CreateIndex(
                name: "IX_Files_ParentDirectoryNodeId",
                table: "Files",
                column: "ParentDirectoryNodeId");

            migrationBuilder.CreateIndex(
                name: "IX_Files_SiteId",
                table: "Files",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_FileThumbnails_SiteId",
                table: "FileThumbnails",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_Sites_Code",
                table: "Sites",
                column: "Code",
                unique: true);
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "FileContent");

            migrationBuilder.DropTable(
                name: "FileThumbnails");

            migrationBuilder.DropTable(
                name: "Files");

            migrationBuilder.DropTable(
                name: "Directories");

            migrationBuilder.DropTable(
                name: "Sites");
        }
    }
}
