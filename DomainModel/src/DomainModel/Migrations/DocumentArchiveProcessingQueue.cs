/*
 * Defines an Entity Framework Core migration that adds a queue table for archive processing
 * commands, keyed by a GUID command id and indexed by record id. Up creates the table first and
 * then the index, which needs the table to exist; Down drops the table, which also removes its
 * index.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20250317103017_DocumentArchiveProcessingQueue")]
    public partial class DocumentArchiveProcessingQueue : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // RecordId (up to 50 characters), RetryCount and CreateTime are required. The three
            // bool flags are nullable, so each can be unset as well as true or false.
            migrationBuilder.CreateTable(
                name: "DocumentArchiveProcessingQueue",
                columns: table => new
                {
                    CommandId = table.Column<Guid>(nullable: false),
                    RecordId = table.Column<string>(maxLength: 50, nullable: false),
                    RetryCount = table.Column<int>(nullable: false),
                    Archived = table.Column<bool>(nullable: true),
                    IsInReview = table.Column<bool>(nullable: true),
                    IsDeleted = table.Column<bool>(nullable: true),
                    FailedReason = table.Column<string>(maxLength: 1000, nullable: true),
                    CreateBy = table.Column<string>(maxLength: 50, nullable: true),
                    CreateById = table.Column<Guid>(nullable: true),
                    CreateTime = table.Column<DateTimeOffset>(nullable: false),
                    ModifiedBy = table.Column<string>(maxLength: 50, nullable: true),
                    ModifiedById = table.Column<Guid>(nullable: true),
                    ModifiedTime = table.Column<DateTimeOffset>(nullable: true)
                },
                constraints: table =>
                {
                    // CommandId is the primary key, so inserting a second row with the same GUID
                    // fails.
                    table.PrimaryKey("PK_DocumentArchiveProcessingQueue", x => x.CommandId);
                });

            // The index is not unique, so several commands may share one RecordId, and lookups by
            // record need not scan the table.
            migrationBuilder.CreateIndex(
                name: "IDX_RecordId",
                table: "DocumentArchiveProcessingQueue",
                column: "RecordId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table deletes every queued row along with the table.
            migrationBuilder.DropTable(
                name: "DocumentArchiveProcessingQueue");
        }
    }
}
