/*
 * Entity Framework Core migration that removes the IsActive column from ResourceDevice, deletes
 * MessageReceiver and MessageSender rows that no Message references, adds two nonclustered indexes
 * through raw SQL and drops two ResourcePositionHistory indexes. Down reverses the schema changes,
 * but it cannot bring back the deleted rows or the old IsActive values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20230222140559_AlterDatabase33")]
    public partial class AlterDatabase33 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropColumn(
                name: "IsActive",
                table: "ResourceDevice");

            // The left join keeps receivers with no Message pointing at them through ReceiverId
            // (m.Id is null), so only unreferenced receivers are deleted.
            migrationBuilder.Sql("delete [MessageReceiver] where ID in (select mr.id from [MessageReceiver] as mr left join [Message]  as m on m.ReceiverId = mr.Id where m.Id is null)");
            // Same rule on the sender side, matched through Message.SenderId.
            migrationBuilder.Sql("delete [MessageSender] where ID in (select ms.id from [MessageSender] as ms left join [Message]  as m on m.SenderId = ms.Id where m.Id is null)");
            // Created as raw SQL rather than CreateIndex, so Down must drop it by this exact name.
            migrationBuilder.Sql(@"
                CREATE NONCLUSTERED INDEX [IX_Mission_SiteId_EndDate_StartDate_IsLocked_MissionCategory]
                ON [dbo].[Mission] ([SiteId],[EndDate],[StartDate],[IsLocked],[MissionCategory])");

            migrationBuilder.Sql(@"
                CREATE NONCLUSTERED INDEX [IX_AlarmKeyword_SiteId_Keyword]
                ON [dbo].[AlarmKeyword] ([SiteId],[Keyword])");

            migrationBuilder.DropIndex(
                name: "IX_ResourcePositionHistory_RoleId",
                table: "ResourcePositionHistory");

            migrationBuilder.DropIndex(
                name: "IX_ResourcePositionHistory_UserId",
                table: "ResourcePositionHistory");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // These names must match the CREATE statements in Up, or the drop fails.
            migrationBuilder.Sql("DROP INDEX [IX_Mission_SiteId_EndDate_StartDate_IsLocked_MissionCategory] ON [dbo].[Mission]");
            migrationBuilder.Sql("DROP INDEX [IX_AlarmKeyword_SiteId_Keyword] ON [dbo].[AlarmKeyword]");
            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_RoleId",
                table: "ResourcePositionHistory",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_ResourcePositionHistory_UserId",
                table: "ResourcePositionHistory",
                column: "UserId");

            // Every existing row gets false here, whatever value it held before Up ran.
            migrationBuilder.AddColumn<bool>(
                name: "IsActive",
                table: "ResourceDevice",
                type: "bit",
                nullable: false,
                defaultValue: false);
        }
    }
}
