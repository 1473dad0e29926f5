/*
 * Rolls the schema back when EF Core migrates the database below Ef202602181630. It drops two
 * tables, a set of indexes and several columns in the public schema, and turns Mission.IsActive
 * from a computed column into a plain boolean with a default. It then creates filtered unique
 * indexes, single-column indexes and map-coordinate check constraints. The steps run in the order
 * written, so every index name that returns is dropped before an index of the same name is created
 * again. Dropped tables and columns take their data with them, and new unique indexes and check
 * constraints are tested against rows already present, so conflicting data stops the step that
 * meets it.
 */
using DomainModel;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class Ef202602181630 : Migration
    {
        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the two tables first deletes all their rows together with the indexes and
            // constraints defined on them, so none of those need a separate DropIndex here.
            migrationBuilder.DropTable(
                name: "SynchronizationNodeLoads",
                schema: "public");

            // SynchronizationSystemAssignments is removed the same way, and nothing in this method
            // restores any data it held.
            migrationBuilder.DropTable(
                name: "SynchronizationSystemAssignments",
                schema: "public");

            // This index is recreated below under the same name as a filtered unique index. The
            // drop has to come first because PostgreSQL index names must be unique within a
            // schema, so creating the new one while the old one exists would fail.
            migrationBuilder.DropIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                schema: "public",
                table: "VideoStreamUrl");

            // Victim loses three indexes here. Only IX_Victim_MissionId_ExternalId is recreated
            // further down; the other two are not replaced by this method.
            migrationBuilder.DropIndex(
                name: "IX_Victim_DeleteDate_MissionId",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId_ExternalId",
                schema: "public",
                table: "Victim");

            // Both User indexes on AccountDeactivated are dropped with no counterpart created
            // later.
            migrationBuilder.DropIndex(
                name: "IX_User_AccountDeactivated",
                schema: "public",
                table: "User");

            migrationBuilder.DropIndex(
                name: "IX_User_AccountDeactivated_TypeOfUser",
                schema: "public",
                table: "User");

            // The trailing ~ is part of the stored index name and has to match exactly. A plain
            // index on SynchronizationClientId alone is created later under a name without the ~.
            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId~",
                schema: "public",
                table: "SynchronizationMasterClientMissions");

            // The three Symbol indexes are dropped with no replacement in this method.
            migrationBuilder.DropIndex(
                name: "IX_Symbol_IsMissionSymbol_PredefinedSymbol",
                schema: "public",
                table: "Symbol");

            migrationBuilder.DropIndex(
                name: "IX_Symbol_IsResourceBaseSymbol",
                schema: "public",
                table: "Symbol");

            migrationBuilder.DropIndex(
                name: "IX_Symbol_SymbolCategoryEnum",
                schema: "public",
                table: "Symbol");

            // Like the other SiteId/ExternalId indexes in this run, this one is rebuilt later with
            // a filter that leaves empty ExternalId values out.
            migrationBuilder.DropIndex(
                name: "IX_ResourceType_SiteId_ExternalId",
                schema: "public",
                table: "ResourceType");

            migrationBuilder.DropIndex(
                name: "IX_ResourceStreamUrl_ExternalId_SiteId",
                schema: "public",
                table: "ResourceStreamUrl");

            // Of the five Resource indexes dropped in a row, only
            // IX_Resource_SiteId_ExternalId_DeleteDate is rebuilt later; the other four are not
            // replaced.
            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_ExternalId",
                schema: "public",
                table: "Resource");

            // A name ending in ~ is used exactly as stored, because a drop under any other
            // spelling would not find the index.
            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_IsSingleMissionResource_IsActive_IsGrou~",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_ServiceType",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_DeleteDate_TelemetryId",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_RadioChannel_SiteId_ExternalId",
                schema: "public",
                table: "RadioChannel");

            // Four OrganogramArea indexes go here, and only the MissionId/ExternalId one is
            // recreated below.
            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_DeleteDate_MissionId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_DeleteDate_ParentAreaId_MissionId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionId_DepartmentStationId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionId_ExternalId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_MobileDevice_SiteId_ExternalId",
                schema: "public",
                table: "MobileDevice");

            // This composite MissionId/DepartmentStationId index gives way to a single-column
            // MissionId index created later.
            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_MissionId_DepartmentStationId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_SiteId_ExternalId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropIndex(
                name: "IX_MissionResourceDevice_MonitoringId",
                schema: "public",
                table: "MissionResourceDevice");

            // All three MissionResource indexes keyed on DeleteDate, and the MonitoringId index
            // just above, are dropped without replacement.
            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate",
                schema: "public",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate_ResourceId",
                schema: "public",
                table: "MissionResource");

            migrationBuilder.DropIndex(
                name: "IX_MissionResource_DeleteDate_ResourceMissionStatusEnum_Resour~",
                schema: "public",
                table: "MissionResource");

            // This index is replaced below by one on MissionId only.
            migrationBuilder.DropIndex(
                name: "IX_MissionHistory_MissionId_MissionField",
                schema: "public",
                table: "MissionHistory");

            // Six Mission indexes are removed here, including the one on DeleteDate and IsActive,
            // and all of them are gone before IsActive's definition changes below. Only
            // IX_Mission_SiteId_ExternalId is rebuilt.
            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsActive",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsElsBeingDeleted",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_DeleteDate_IsElsTakenover",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_IsElsTakenover",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_SiteId_ExternalId",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_Mission_StartDate",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_MessageType_SiteId_ExternalId",
                schema: "public",
                table: "MessageType");

            // Sender and receiver both swap their three-column RoleId index for one on RoleId
            // alone, created near the end.
            migrationBuilder.DropIndex(
                name: "IX_MessageSender_RoleId_DepartmentStationId_MissionId",
                schema: "public",
                table: "MessageSender");

            migrationBuilder.DropIndex(
                name: "IX_MessageReceiver_RoleId_DepartmentStationId_MissionId",
                schema: "public",
                table: "MessageReceiver");

            migrationBuilder.DropIndex(
                name: "IX_MessageAttachment_MessageId_ExternalId",
                schema: "public",
                table: "MessageAttachment");

            // Both Message indexes are dropped, and only the SiteId/ExternalId/MissionId one is
            // recreated, with a filter.
            migrationBuilder.DropIndex(
                name: "IX_Message_SiteId_ExternalId_MissionId",
                schema: "public",
                table: "Message");

            migrationBuilder.DropIndex(
                name: "IX_Message_Status_DateReminder",
                schema: "public",
                table: "Message");

            // The MapStreamLayerFeatures, MapLayer, Map and LandmarkObject indexes are dropped
            // with no counterpart created later.
            migrationBuilder.DropIndex(
                name: "IX_MapStreamLayerFeatures_MissionId_DateDeleted",
                schema: "public",
                table: "MapStreamLayerFeatures");

            migrationBuilder.DropIndex(
                name: "IX_MapLayer_LayerType",
                schema: "public",
                table: "MapLayer");

            migrationBuilder.DropIndex(
                name: "IX_Map_MissionId",
                schema: "public",
                table: "Map");

            migrationBuilder.DropIndex(
                name: "IX_LandmarkObject_Name",
                schema: "public",
                table: "LandmarkObject");

            // The DepartmentStation, Damage and AlarmKeyword indexes are dropped only to be
            // recreated below with the ExternalId filter.
            migrationBuilder.DropIndex(
                name: "IX_DepartmentStation_SiteId_ExternalId",
                schema: "public",
                table: "DepartmentStation");

            migrationBuilder.DropIndex(
                name: "IX_Damage_AreaId_ExternalId",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropIndex(
                name: "IX_AlarmKeyword_SiteId_ExternalId",
                schema: "public",
                table: "AlarmKeyword");

            // The Sid index on ActiveDirectoryGroupCache is not recreated.
            migrationBuilder.DropIndex(
                name: "IX_ActiveDirectoryGroupCache_Sid",
                schema: "public",
                table: "ActiveDirectoryGroupCache");

            // Column drops start here. Each DropColumn discards that column's value in every row
            // of the table.
            migrationBuilder.DropColumn(
                name: "Headers",
                schema: "public",
                table: "SynchronizationMasterEvents");

            // Four columns are removed from SynchronizationMasterClients, one call each.
            migrationBuilder.DropColumn(
                name: "DepartmentChangeLog",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "NeedUpdate",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "ResponsibleNode",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "State",
                schema: "public",
                table: "SynchronizationMasterClients");

            // The four Management columns on SynchronizationConfiguration go together, taking any
            // stored hash, salt, URL and username values with them.
            migrationBuilder.DropColumn(
                name: "ManagementPasswordHash",
                schema: "public",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementPasswordSalt",
                schema: "public",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementUrl",
                schema: "public",
                table: "SynchronizationConfiguration");

            migrationBuilder.DropColumn(
                name: "ManagementUsername",
                schema: "public",
                table: "SynchronizationConfiguration");

            // Headers is dropped from each table that carries it here: SynchronizationMasterEvents
            // above, SynchronizationClientEvents now and SentDocumentArchiveSynchronizationEvent
            // next.
            migrationBuilder.DropColumn(
                name: "Headers",
                schema: "public",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "ClientState",
                schema: "public",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "Headers",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent");

            // Clients and ClientsKey are both removed from DocumentArchiveProcessingQueue.
            migrationBuilder.DropColumn(
                name: "Clients",
                schema: "public",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "ClientsKey",
                schema: "public",
                table: "DocumentArchiveProcessingQueue");

            // IsActive stops being computed. The old expression gave true only when IsLocked is
            // false and DeleteDate is NULL. For example, IsLocked=false with a NULL DeleteDate
            // gives true, while IsLocked=true or any DeleteDate gives false, and a NULL IsLocked
            // also falls to ELSE and gives false. Afterwards the column is an ordinary nullable
            // boolean that no longer follows IsLocked or DeleteDate, and it takes false when an
            // insert leaves it out.
            migrationBuilder.AlterColumn<bool>(
                name: "IsActive",
                schema: "public",
                table: "Mission",
                type: "boolean",
                nullable: true,
                defaultValue: false,
                oldClrType: typeof(bool),
                oldType: "boolean",
                oldNullable: true,
                oldComputedColumnSql: "(CASE WHEN \"IsLocked\" = false AND \"DeleteDate\" IS NULL THEN true ELSE false END)");

            // This index is unique only among rows whose ExternalId is not empty. Two rows with
            // SiteId 1 and ExternalId '' can coexist, but two with SiteId 1 and ExternalId 'A'
            // make an insert, or this CREATE INDEX on existing data, fail. A NULL ExternalId makes
            // the filter NULL, so such rows stay outside the index too.
            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                schema: "public",
                table: "VideoStreamUrl",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // A hidden marker (IsVisibleOnMap false) may have no coordinates or both, and a
            // visible one must have both. For example, IsVisibleOnMap true with MapLongitude set
            // and MapLatitude NULL fails both branches and is rejected. PostgreSQL checks every
            // existing row when a check constraint is added, so one such row aborts this step.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_VictimMarkerHistory_MapCoordinates",
                schema: "public",
                table: "VictimMarkerHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // The extra DeleteDate IS NULL condition keeps soft-deleted victims out of the index,
            // so a deleted victim and a live one in the same mission may share an ExternalId.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId_ExternalId",
                schema: "public",
                table: "Victim",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != '' AND \"DeleteDate\" IS NULL");

            // This applies the same visibility-dependent coordinate rule as the marker-history
            // table above to Victim itself.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_Victim_MapCoordinates",
                schema: "public",
                table: "Victim",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // This plain, non-unique index on SynchronizationClientId alone stands in for the
            // truncated composite one dropped earlier.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                column: "SynchronizationClientId");

            // The simulation tables get the simpler rule with no visibility flag: longitude and
            // latitude are both NULL or both set. So a pair like (8.5, NULL) is rejected and
            // (NULL, NULL) is accepted.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_SimulationMessage_MapCoordinates",
                schema: "public",
                table: "SimulationMessage",
                sql: @"
                        (""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_SimulationEvent_MapCoordinates",
                schema: "public",
                table: "SimulationEvent",
                sql: @"
                        (""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)");

            // This makes ExternalId unique per SiteId among non-empty values, as for
            // VideoStreamUrl.
            migrationBuilder.CreateIndex(
                name: "IX_ResourceType_SiteId_ExternalId",
                schema: "public",
                table: "ResourceType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // The column order here is ExternalId then SiteId, the reverse of the neighbouring
            // indexes. The unique pair is the same either way, but a lookup by SiteId alone cannot
            // use this index's leading column.
            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_ExternalId_SiteId",
                schema: "public",
                table: "ResourceStreamUrl",
                columns: new[] { "ExternalId", "SiteId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // The filter limits the index to rows with a non-empty, non-NULL ExternalId, no
            // DeleteDate and IsSingleMissionResource false. Rows that are soft-deleted or marked
            // single-mission are not in this index at all.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                schema: "public",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "\"ExternalId\" != '' AND \"ExternalId\" IS NOT NULL AND \"DeleteDate\" IS NULL AND \"IsSingleMissionResource\" = false");

            // Resource gets the both-or-neither coordinate rule without a visibility flag.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_Resource_MapCoordinates",
                schema: "public",
                table: "Resource",
                sql: @"
                        (""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)");

            migrationBuilder.CreateIndex(
                name: "IX_RadioChannel_SiteId_ExternalId",
                schema: "public",
                table: "RadioChannel",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // A row whose IsVisibleOnMap is NULL passes if both coordinates are NULL or both are
            // set, because a CHECK only rejects a false result. Setting just one coordinate makes
            // both branches false.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_OrganogramAreaMarkerHistory_MapCoordinates",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // Unlike Victim, this filter has no DeleteDate condition, so areas with a DeleteDate
            // set still count toward uniqueness per MissionId.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionId_ExternalId",
                schema: "public",
                table: "OrganogramArea",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_OrganogramArea_MapCoordinates",
                schema: "public",
                table: "OrganogramArea",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDevice_SiteId_ExternalId",
                schema: "public",
                table: "MobileDevice",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // This non-unique MissionId index stands in for the composite
            // MissionId/DepartmentStationId index dropped earlier.
            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_MissionId",
                schema: "public",
                table: "MissionShareConfiguration",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_SiteId_ExternalId",
                schema: "public",
                table: "MissionShareConfiguration",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // Both static map position tables, history and current, receive the
            // visibility-dependent coordinate rule.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_MissionResourceStaticMapPositionHistory_MapCoordinates",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_MissionResourceStaticMapPosition_MapCoordinates",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // This replaces the dropped MissionId/MissionField index with one on MissionId only.
            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_MissionId",
                schema: "public",
                table: "MissionHistory",
                column: "MissionId");

            // Mission regains its filtered SiteId/ExternalId unique index. As with the others,
            // duplicate non-empty ExternalIds already present in one site would make this step
            // fail.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_SiteId_ExternalId",
                schema: "public",
                table: "Mission",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // Mission's coordinate check is added after IsActive was altered, and it depends only
            // on IsVisibleOnMap and the two coordinates.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_Mission_MapCoordinates",
                schema: "public",
                table: "Mission",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            migrationBuilder.CreateIndex(
                name: "IX_MessageType_SiteId_ExternalId",
                schema: "public",
                table: "MessageType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // Sender and receiver get matching single-column RoleId indexes in place of the
            // three-column ones.
            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_RoleId",
                schema: "public",
                table: "MessageSender",
                column: "RoleId");

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_RoleId",
                schema: "public",
                table: "MessageReceiver",
                column: "RoleId");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_MessageMarkerHistory_MapCoordinates",
                schema: "public",
                table: "MessageMarkerHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // Uniqueness is scoped to a message here, not a site, so the same ExternalId may
            // appear on attachments of different messages.
            migrationBuilder.CreateIndex(
                name: "IX_MessageAttachment_MessageId_ExternalId",
                schema: "public",
                table: "MessageAttachment",
                columns: new[] { "MessageId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            // With this three-column key, an ExternalId may recur across missions within a site
            // but not twice for the same site and mission, again ignoring empty ExternalIds.
            migrationBuilder.CreateIndex(
                name: "IX_Message_SiteId_ExternalId_MissionId",
                schema: "public",
                table: "Message",
                columns: new[] { "SiteId", "ExternalId", "MissionId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_Message_MapCoordinates",
                schema: "public",
                table: "Message",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // Map markers and their history get the same visibility-dependent rule as messages.
            migrationBuilder.AddCheckConstraint(
                name: "CHK_MapMarkerHistory_MapCoordinates",
                schema: "public",
                table: "MapMarkerHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_MapMarker_MapCoordinates",
                schema: "public",
                table: "MapMarker",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_SiteId_ExternalId",
                schema: "public",
                table: "DepartmentStation",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_DamageMarkerHistory_MapCoordinates",
                schema: "public",
                table: "DamageMarkerHistory",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // Damage uniqueness is scoped by AreaId instead of SiteId.
            migrationBuilder.CreateIndex(
                name: "IX_Damage_AreaId_ExternalId",
                schema: "public",
                table: "Damage",
                columns: new[] { "AreaId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");

            migrationBuilder.AddCheckConstraint(
                name: "CHK_Damage_MapCoordinates",
                schema: "public",
                table: "Damage",
                sql: @"
                        (""IsVisibleOnMap"" = false AND ((""MapLongitude"" IS NULL AND ""MapLatitude"" IS NULL) OR (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL)))
                        OR
                        (""IsVisibleOnMap"" = true AND (""MapLongitude"" IS NOT NULL AND ""MapLatitude"" IS NOT NULL))");

            // The last step restores the filtered SiteId/ExternalId unique index on AlarmKeyword,
            // and nothing in this method runs after it.
            migrationBuilder.CreateIndex(
                name: "IX_AlarmKeyword_SiteId_ExternalId",
                schema: "public",
                table: "AlarmKeyword",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" != ''");
        }
    }
}
