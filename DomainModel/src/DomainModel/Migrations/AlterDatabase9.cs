/*
 * Reverts a schema change through Entity Framework Core's migration builder. Up is empty, so
 * applying the migration changes nothing, while Down does all the work in a fixed order. It drops
 * two foreign keys, then six tables, three indexes and a set of columns, and finally restores a
 * filtered unique index and a check constraint on Resource. Each step relies on the ones before it
 * having removed whatever depends on the object it drops.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    /// <summary>
    /// AlterDatabase9
    /// </summary>
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20220323134003_AlterDatabase9")]
    public partial class AlterDatabase9 : Migration
    {
        /// <summary>
        /// An empty body means applying this migration leaves the schema as it is; only reverting
        /// it through Down has an effect.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Down
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // The foreign keys go first so that the later table and column drops are not blocked
            // by constraints that still refer to them.
            migrationBuilder.DropForeignKey(
                name: "FK_Message_Role_CreatorRoleId",
                table: "Message");

            migrationBuilder.DropForeignKey(
                name: "FK_MessageAttachment_SimulationMessage_SimulationMessageId",
                table: "MessageAttachment");

            // These tables are dropped in this sequence after their foreign keys from Message and
            // MessageAttachment are already gone.
            migrationBuilder.DropTable(
                name: "SimulationInformation");

            migrationBuilder.DropTable(
                name: "SimulationMessageAttachment");

            migrationBuilder.DropTable(
                name: "SimulationMessage");

            migrationBuilder.DropTable(
                name: "SimulationEvent");

            migrationBuilder.DropTable(
                name: "SimulationMessageReceiver");

            migrationBuilder.DropTable(
                name: "SimulationMessageSender");

            // The index is dropped here so that the CreateIndex at the end can recreate it under
            // the same name with new settings.
            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId",
                table: "Resource");

            // Both indexes cover columns that are dropped further down, so they must be removed
            // before those columns are.
            migrationBuilder.DropIndex(
                name: "IX_MessageAttachment_SimulationMessageId",
                table: "MessageAttachment");

            migrationBuilder.DropIndex(
                name: "IX_Message_CreatorRoleId",
                table: "Message");

            // The remaining drops remove columns from the SynchronizationClient, Role,
            // OrganogramArea, Mission, MessageAttachment and Message tables.
            migrationBuilder.DropColumn(
                name: "AllowElsMissionSynchronization",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "Color",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectBasicDataRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectContactsRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectDocumentsRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectFireDepartmentRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectHazardsRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectOverviewRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectPreventiveFpRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "LandmarkObjectRescueRights",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "ActualScba",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "SimulationDurationInHours",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "SimulationStartDate",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "SimulationMessageId",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "CreatorRoleId",
                table: "Message");

            // The filter leaves rows out of the uniqueness check when ExternalId is empty, and
            // also when it is NULL, because comparing NULL with a value in SQL is never true. For
            // example, two rows with the same SiteId and an empty ExternalId are both allowed.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "ExternalId != ''");

            // Rejects any row with IsExternal = 1 and ExternalId NULL, while a row with IsExternal
            // = 0 passes whatever its ExternalId holds.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_Resource_ExternalId",
                table: "Resource",
                sql: "[IsExternal] = 0 OR [ExternalId] IS NOT NULL");
        }
    }
}
