/*
 * EF Core migration that uses raw SQL Server statements to create a user-defined table type
 * holding a message group key, an optional parent message id and a category, and to add
 * nonclustered indexes on Message, MessageFavouriteForRole, MessageAttachment and MessageReceiver;
 * Down removes the indexes and then the type.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20241216145426_add-indexes-and-group-key-type")]
    public partial class addindexesandgroupkeytype : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.Sql(@"
                CREATE TYPE dbo.OverviewMessageGroupKeyTable AS TABLE(
                    MessageGroupKey UNIQUEIDENTIFIER,
                    ParentMessageId UNIQUEIDENTIFIER NULL,
                    Category INT
                );
            ");

            // Equality-filter columns lead the key, and DateCreated DESC comes last, so matching
            // rows are already ordered newest first; the INCLUDE list lets queries read those
            // columns from the index without key lookups.
            migrationBuilder.Sql(@"
                CREATE NONCLUSTERED INDEX IX_Message_MainFilter
                ON Message (MissionId, Status, Category, MessageGroupKey, ParentMessageId, DateCreated DESC)
                INCLUDE (Text, GlobalNumber, LocalNumber, ReceiverId, SenderId, IsSituationReport, IsPressRelease, IsNewsMessage, ViewStatus);
            ");
            migrationBuilder.Sql(@"
                CREATE NONCLUSTERED INDEX IX_MessageFavouriteForRole_MessageId_RoleId
                ON MessageFavouriteForRole (MessageId, RoleId);
            ");
            migrationBuilder.Sql(@"
                CREATE NONCLUSTERED INDEX IX_MessageAttachment_MessageId
                ON MessageAttachment (MessageId);
            ");
            // Creation fails if MessageReceiver already holds duplicate Id values.
            migrationBuilder.Sql(@"
                CREATE UNIQUE NONCLUSTERED INDEX IX_MessageReceiver_Id
                ON MessageReceiver (Id);
            ");
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropIndex(name: "IX_Message_MainFilter", table: "Message");
            migrationBuilder.Sql("DROP INDEX IX_MessageFavouriteForRole_MessageId_RoleId ON MessageFavouriteForRole;");
            migrationBuilder.Sql("DROP INDEX IX_MessageAttachment_MessageId ON MessageAttachment;");
            migrationBuilder.Sql("DROP INDEX IX_MessageReceiver_Id ON MessageReceiver;");
            // SQL Server refuses this while any object still references the type.
            migrationBuilder.Sql("DROP TYPE dbo.OverviewMessageGroupKeyTable;");
        }
    }
}
