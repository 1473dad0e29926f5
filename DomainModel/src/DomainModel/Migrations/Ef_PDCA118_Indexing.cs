/*
 * Reworks the database's secondary indexes as an Entity Framework Core migration. Up drops seven
 * single-column indexes, then creates single-column, composite and covering indexes on the
 * mission, resource, message, symbol, user, map and related tables. Down drops every index Up
 * created and re-creates the seven plain indexes, so the two methods must stay mirror images for a
 * rollback to restore the earlier schema. Two names, IX_MissionResource_OrganogramAreaId and
 * IX_Message_MissionId, are both dropped and created, so each method must drop before it creates.
 * No index here sets unique, so all of them allow duplicate key values.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260129181724_Ef_PDCA118_Indexing")]
    public partial class Ef_PDCA118_Indexing : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The three-column index created below keeps SynchronizationClientId as its leading
            // key, so SQL Server can still seek on that column alone once this single-column index
            // is gone.
            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId",
                table: "SynchronizationMasterClientMissions");

            // MissionId leads the two-column index created below on this table, which still serves
            // lookups by MissionId alone.
            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_MissionId",
                table: "MissionShareConfiguration");

            // Must run before the CreateIndex below that reuses this name with included columns.
            // SQL Server refuses a second index with the same name on one table, and EF changes an
            // index's included columns by dropping and re-creating it.
            migrationBuilder.DropIndex(
                name: "IX_MissionResource_OrganogramAreaId",
                table: "MissionResource");

            // MissionId stays the leading key of the new MissionId plus MissionField index, so
            // filters on MissionId alone can still seek.
            migrationBuilder.DropIndex(
                name: "IX_MissionHistory_MissionId",
                table: "MissionHistory");

            // RoleId leads the three-column index created below, which still serves filters on
            // RoleId alone.
            migrationBuilder.DropIndex(
                name: "IX_MessageSender_RoleId",
                table: "MessageSender");

            // As with MessageSender, the new RoleId, DepartmentStationId, MissionId index keeps
            // RoleId first.
            migrationBuilder.DropIndex(
                name: "IX_MessageReceiver_RoleId",
                table: "MessageReceiver");

            // Freed here so the CreateIndex below can reuse the same name for a version with
            // included columns; reversing these two steps makes the create fail on the name clash.
            migrationBuilder.DropIndex(
                name: "IX_Message_MissionId",
                table: "Message");

            // DeleteDate leads, so this index serves filters on DeleteDate, or DeleteDate plus
            // MissionId, but not MissionId alone. For example, WHERE DeleteDate IS NULL AND
            // MissionId = 5 seeks on both keys, while WHERE MissionId = 5 alone needs the
            // single-column index that follows.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_DeleteDate_MissionId",
                table: "Victim",
                columns: new[] { "DeleteDate", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId",
                table: "Victim",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_User_AccountDeactivated",
                table: "User",
                column: "AccountDeactivated");

            // A filter on AccountDeactivated and TypeOfUser seeks both keys, but one on TypeOfUser
            // alone cannot seek here because it is not the leading column.
            migrationBuilder.CreateIndex(
                name: "IX_User_AccountDeactivated_TypeOfUser",
                table: "User",
                columns: new[] { "AccountDeactivated", "TypeOfUser" });

            // Key order suits equality on the first two columns and a range on the last. For
            // example, SynchronizationClientId = 3 AND ShouldSynchronize = 1 AND LastPublishedDate
            // > @since is one range seek over the matching rows, already ordered by
            // LastPublishedDate.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId_ShouldSynchronize_LastPublishedDate",
                table: "SynchronizationMasterClientMissions",
                columns: new[] { "SynchronizationClientId", "ShouldSynchronize", "LastPublishedDate" });

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_IsMissionSymbol_PredefinedSymbol",
                table: "Symbol",
                columns: new[] { "IsMissionSymbol", "PredefinedSymbol" });

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_IsResourceBaseSymbol",
                table: "Symbol",
                column: "IsResourceBaseSymbol");

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_SymbolCategoryEnum",
                table: "Symbol",
                column: "SymbolCategoryEnum");

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_ExternalId",
                table: "Resource",
                columns: new[] { "DeleteDate", "ExternalId" });

            // Seeks work on any leftmost run of these four keys: DeleteDate; DeleteDate and
            // IsSingleMissionResource; and so on. A filter on IsActive or IsGroupingResource
            // without the earlier columns cannot seek.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_IsSingleMissionResource_IsActive_IsGroupingResource",
                table: "Resource",
                columns: new[] { "DeleteDate", "IsSingleMissionResource", "IsActive", "IsGroupingResource" });

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_ServiceType",
                table: "Resource",
                columns: new[] { "DeleteDate", "ServiceType" });

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_TelemetryId",
                table: "Resource",
                columns: new[] { "DeleteDate", "TelemetryId" });

            // Filters on DeleteDate and MissionId seek here directly. The three-column index next
            // puts ParentAreaId between them, so it only seeks on MissionId when ParentAreaId is
            // also fixed.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_DeleteDate_MissionId",
                table: "OrganogramArea",
                columns: new[] { "DeleteDate", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_DeleteDate_ParentAreaId_MissionId",
                table: "OrganogramArea",
                columns: new[] { "DeleteDate", "ParentAreaId", "MissionId" });

            // Unlike the two indexes above, MissionId leads here, so this one also serves lookups
            // by MissionId alone, optionally narrowed by DepartmentStationId.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionId_DepartmentStationId",
                table: "OrganogramArea",
                columns: new[] { "MissionId", "DepartmentStationId" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_MissionId_DepartmentStationId",
                table: "MissionShareConfiguration",
                columns: new[] { "MissionId", "DepartmentStationId" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceDevice_MonitoringId",
                table: "MissionResourceDevice",
                column: "MonitoringId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate",
                table: "MissionResource",
                column: "DeleteDate");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate_ResourceId",
                table: "MissionResource",
                columns: new[] { "DeleteDate", "ResourceId" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate_ResourceMissionStatusEnum_ResourceWorkingStatusEnum",
                table: "MissionResource",
                columns: new[] { "DeleteDate", "ResourceMissionStatusEnum", "ResourceWorkingStatusEnum" });

            // The SqlServer:Include annotation stores these six columns in the index leaf pages
            // without making them keys. A query that finds rows by OrganogramAreaId and reads only
            // these columns is answered from the index without lookups into the table, but the
            // included columns cannot be sought on or used for ordering.
            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_OrganogramAreaId",
                table: "MissionResource",
                column: "OrganogramAreaId")
                .Annotation("SqlServer:Include", new[] { "Name", "ActualGroupLeaderCount", "ActualStaffCount", "ActualResourceLeaderCount", "ResourceId", "IsOrganogramAreaLeadingResource" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_MissionId_MissionField",
                table: "MissionHistory",
                columns: new[] { "MissionId", "MissionField" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsActive",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsActive" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsElsBeingDeleted",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsElsBeingDeleted" });

            // Needs DeleteDate in the filter to seek. The IsElsTakenover index after it serves
            // filters on IsElsTakenover alone.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsElsTakenover",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsElsTakenover" });

            // Keyed on IsElsTakenover alone, with EndDate, DeleteDate and LockDate included. A
            // query such as WHERE IsElsTakenover = 1 that reads those three dates is covered
            // without touching the table, and a DeleteDate test there is checked on the included
            // values rather than sought.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_IsElsTakenover",
                table: "Mission",
                column: "IsElsTakenover")
                .Annotation("SqlServer:Include", new[] { "EndDate", "DeleteDate", "LockDate" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_StartDate",
                table: "Mission",
                column: "StartDate");

            // Equality on RoleId, then DepartmentStationId, then MissionId gives a full seek.
            // Leaving out DepartmentStationId limits the seek to RoleId and checks MissionId row
            // by row.
            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_RoleId_DepartmentStationId_MissionId",
                table: "MessageSender",
                columns: new[] { "RoleId", "DepartmentStationId", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_RoleId_DepartmentStationId_MissionId",
                table: "MessageReceiver",
                columns: new[] { "RoleId", "DepartmentStationId", "MissionId" });

            // Same name as the index dropped at the start of Up, now with DateCreated, Category
            // and GlobalNumber included, so listing a mission's messages by those fields is
            // answered from the index alone.
            migrationBuilder.CreateIndex(
                name: "IX_Message_MissionId",
                table: "Message",
                column: "MissionId")
                .Annotation("SqlServer:Include", new[] { "DateCreated", "Category", "GlobalNumber" });

            // Suits equality on Status with a range on DateReminder, for example Status = 2 AND
            // DateReminder <= @now. ReceiverId and CrmTaskId are included, so the matching rows
            // need no table lookup for those two values.
            migrationBuilder.CreateIndex(
                name: "IX_Message_Status_DateReminder",
                table: "Message",
                columns: new[] { "Status", "DateReminder" })
                .Annotation("SqlServer:Include", new[] { "ReceiverId", "CrmTaskId" });

            // Here MissionId leads and the deletion column comes second, the reverse of the
            // DeleteDate-first indexes above, so lookups by MissionId alone can seek.
            migrationBuilder.CreateIndex(
                name: "IX_MapStreamLayerFeatures_MissionId_DateDeleted",
                table: "MapStreamLayerFeatures",
                columns: new[] { "MissionId", "DateDeleted" });

            migrationBuilder.CreateIndex(
                name: "IX_MapLayer_LayerType",
                table: "MapLayer",
                column: "LayerType");

            migrationBuilder.CreateIndex(
                name: "IX_Map_MissionId",
                table: "Map",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_Name",
                table: "LandmarkObject",
                column: "Name");

            // Sid is the key and Name is included, so a query that looks up a Sid and reads its
            // Name is served from this index alone.
            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryGroupCache_Sid",
                table: "ActiveDirectoryGroupCache",
                column: "Sid")
                .Annotation("SqlServer:Include", new[] { "Name" });
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drops every index Up created, in the same order Up created them. This frees the two
            // reused names before the plain versions are re-created at the end.
            migrationBuilder.DropIndex(
                name: "IX_Victim_DeleteDate_MissionId",
                table: "Victim");

            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId",
                table: "Victim");

            migrationBuilder.DropIndex(
                name: "IX_User_AccountDeactivated",
                table: "User");

            migrationBuilder.DropIndex(
                name: "IX_User_AccountDeactivated_TypeOfUser",
                table: "User");

            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId_ShouldSynchronize_LastPublishedDate",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropIndex(
                name: "IX_Symbol_IsMissionSymbol_PredefinedSymbol",
                table: "Symbol");

            migrationBuilder.DropIndex(
                name: "IX_Symbol_IsResourceBaseSymbol",
                table: "Symbol");

            migrationBuilder.DropIndex(
                name: "IX_Symbol_SymbolCategoryEnum",
                table: "Symbol");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_ExternalId",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_IsSingleMissionResource_IsActive_IsGroupingResource",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_ServiceType",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_TelemetryId",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_DeleteDate_MissionId",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_DeleteDate_ParentAreaId_MissionId",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionId_DepartmentStationId",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_MissionId_DepartmentStationId",
                table: "MissionShareConfiguration");

            migrationBuilder.DropIndex(
                name: "IX_MissionResourceDevice_MonitoringId",
                table: "MissionResourceDevice");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate_ResourceId",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate_ResourceMissionStatusEnum_ResourceWorkingStatusEnum",
                table: "MissionResource");

            // Removes the covering version. The plain index with this same name is re-created near
            // the end of Down, which would fail if this drop came after it.
            migrationBuilder.DropIndex(
                name: "IX_MissionResource_OrganogramAreaId",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionHistory_MissionId_MissionField",
                table: "MissionHistory");

            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsActive",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsElsBeingDeleted",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsElsTakenover",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_IsElsTakenover",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_StartDate",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_MessageSender_RoleId_DepartmentStationId_MissionId",
                table: "MessageSender");

            migrationBuilder.DropIndex(
                name: "IX_MessageReceiver_RoleId_DepartmentStationId_MissionId",
                table: "MessageReceiver");

            // Same ordering rule as the MissionResource drop above: the plain IX_Message_MissionId
            // is re-created below and needs this name free.
            migrationBuilder.DropIndex(
                name: "IX_Message_MissionId",
                table: "Message");

            migrationBuilder.DropIndex(
                name: "IX_Message_Status_DateReminder",
                table: "Message");

            migrationBuilder.DropIndex(
                name: "IX_MapStreamLayerFeatures_MissionId_DateDeleted",
                table: "MapStreamLayerFeatures");

            migrationBuilder.DropIndex(
                name: "IX_MapLayer_LayerType",
                table: "MapLayer");

            migrationBuilder.DropIndex(
                name: "IX_Map_MissionId",
                table: "Map");

            migrationBuilder.DropIndex(
                name: "IX_LandmarkObject_Name",
                table: "LandmarkObject");

            migrationBuilder.DropIndex(
                name: "IX_ActiveDirectoryGroupCache_Sid",
                table: "ActiveDirectoryGroupCache");

            // Restores the seven single-column indexes Up dropped, without included columns, so
            // the indexes these tables had before Up are back in place.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId",
                table: "SynchronizationMasterClientMissions",
                column: "SynchronizationClientId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_MissionId",
                table: "MissionShareConfiguration",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_OrganogramAreaId",
                table: "MissionResource",
                column: "OrganogramAreaId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_MissionId",
                table: "MissionHistory",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_RoleId",
                table: "MessageSender",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_RoleId",
                table: "MessageReceiver",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_Message_MissionId",
                table: "Message",
                column: "MissionId");
        }
    }
}
