/*
 * Reshapes the PostgreSQL "public" schema in one forward step that Entity Framework Core runs
 * through MigrationBuilder. Up first drops a set of indexes and map-coordinate check constraints.
 * It then adds synchronization and document-archive columns, turns Mission.IsActive into a stored
 * computed column, and creates two tables that each belong to a Site. Last, it builds new or
 * rebuilt indexes. The order matters: several indexes are dropped and recreated later under the
 * same name with new uniqueness filters, the Mission index on IsActive is built after that column
 * becomes computed, and the indexes on the two new tables need those tables to exist.
 */
using System;
using System.Collections.Generic;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Npgsql.EntityFrameworkCore.PostgreSQL.Metadata;
using DomainModel;

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260218165511_Ef202602181630")]
    public partial class Ef202602181630 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Dropped first because an index with the same name, now unique and filtered on
            // ExternalId, is created further down. Creating it while this one still exists would
            // fail on the name clash. The same reason applies to each later DropIndex whose name
            // reappears among the CreateIndex calls.
            migrationBuilder.DropIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                schema: "public",
                table: "VideoStreamUrl");

            // First of the map-coordinate check constraints removed in this step. Up adds none
            // back, so once it has run the database no longer enforces this check on
            // VictimMarkerHistory, and the same holds for each CHK_..._MapCoordinates drop below.
            migrationBuilder.DropCheckConstraint(
                name: "CHK_VictimMarkerHistory_MapCoordinates",
                schema: "public",
                table: "VictimMarkerHistory");

            // Victim's MissionId and ExternalId index comes back below with an extra DeleteDate IS
            // NULL condition in its filter.
            migrationBuilder.DropIndex(
                name: "IX_Victim_MissionId_ExternalId",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_Victim_MapCoordinates",
                schema: "public",
                table: "Victim");

            // Not recreated under this name. Its column becomes the leading key of a three-column
            // index further down, so lookups on SynchronizationClientId alone can still use an
            // index.
            migrationBuilder.DropIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId",
                schema: "public",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_SimulationMessage_MapCoordinates",
                schema: "public",
                table: "SimulationMessage");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_SimulationEvent_MapCoordinates",
                schema: "public",
                table: "SimulationEvent");

            migrationBuilder.DropIndex(
                name: "IX_ResourceType_SiteId_ExternalId",
                schema: "public",
                table: "ResourceType");

            migrationBuilder.DropIndex(
                name: "IX_ResourceStreamUrl_ExternalId_SiteId",
                schema: "public",
                table: "ResourceStreamUrl");

            // The rebuilt Resource index below admits only rows that are not deleted and not
            // single-mission resources.
            migrationBuilder.DropIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_Resource_MapCoordinates",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropIndex(
                name: "IX_RadioChannel_SiteId_ExternalId",
                schema: "public",
                table: "RadioChannel");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_OrganogramAreaMarkerHistory_MapCoordinates",
                schema: "public",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropIndex(
                name: "IX_OrganogramArea_MissionId_ExternalId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_OrganogramArea_MapCoordinates",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropIndex(
                name: "IX_MobileDevice_SiteId_ExternalId",
                schema: "public",
                table: "MobileDevice");

            // Replaced by a composite index on MissionId and DepartmentStationId. MissionId leads
            // it, so queries filtering only on MissionId still have an index to use.
            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_MissionId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropIndex(
                name: "IX_MissionShareConfiguration_SiteId_ExternalId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_MissionResourceStaticMapPositionHistory_MapCoordinates",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_MissionResourceStaticMapPosition_MapCoordinates",
                schema: "public",
                table: "MissionResourceStaticMapPosition");

            // Replaced by IX_MissionHistory_MissionId_MissionField, whose leading MissionId keeps
            // covering lookups by mission alone.
            migrationBuilder.DropIndex(
                name: "IX_MissionHistory_MissionId",
                schema: "public",
                table: "MissionHistory");

            migrationBuilder.DropIndex(
                name: "IX_Mission_SiteId_ExternalId",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_Mission_MapCoordinates",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropIndex(
                name: "IX_MessageType_SiteId_ExternalId",
                schema: "public",
                table: "MessageType");

            // MessageSender and MessageReceiver each lose their RoleId-only index here. Both get a
            // three-column index led by RoleId below, which still serves filters on RoleId alone.
            migrationBuilder.DropIndex(
                name: "IX_MessageSender_RoleId",
                schema: "public",
                table: "MessageSender");

            migrationBuilder.DropIndex(
                name: "IX_MessageReceiver_RoleId",
                schema: "public",
                table: "MessageReceiver");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_MessageMarkerHistory_MapCoordinates",
                schema: "public",
                table: "MessageMarkerHistory");

            migrationBuilder.DropIndex(
                name: "IX_MessageAttachment_MessageId_ExternalId",
                schema: "public",
                table: "MessageAttachment");

            migrationBuilder.DropIndex(
                name: "IX_Message_SiteId_ExternalId_MissionId",
                schema: "public",
                table: "Message");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_Message_MapCoordinates",
                schema: "public",
                table: "Message");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_MapMarkerHistory_MapCoordinates",
                schema: "public",
                table: "MapMarkerHistory");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_MapMarker_MapCoordinates",
                schema: "public",
                table: "MapMarker");

            migrationBuilder.DropIndex(
                name: "IX_DepartmentStation_SiteId_ExternalId",
                schema: "public",
                table: "DepartmentStation");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_DamageMarkerHistory_MapCoordinates",
                schema: "public",
                table: "DamageMarkerHistory");

            migrationBuilder.DropIndex(
                name: "IX_Damage_AreaId_ExternalId",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropCheckConstraint(
                name: "CHK_Damage_MapCoordinates",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropIndex(
                name: "IX_AlarmKeyword_SiteId_ExternalId",
                schema: "public",
                table: "AlarmKeyword");

            // The column is nullable with no default, so rows already in
            // SynchronizationMasterEvents get NULL and no backfill runs. Each nullable text column
            // added below behaves the same way.
            migrationBuilder.AddColumn<string>(
                name: "Headers",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "text",
                nullable: true);

            // DepartmentChangeLog and ResponsibleNode below are both nullable text, so existing
            // client rows hold NULL in them until written.
            migrationBuilder.AddColumn<string>(
                name: "DepartmentChangeLog",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "text",
                nullable: true);

            // A NOT NULL column added to a table that may already hold rows needs a value for
            // those rows. defaultValue false supplies it, so each existing client row starts with
            // NeedUpdate false.
            migrationBuilder.AddColumn<bool>(
                name: "NeedUpdate",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "boolean",
                nullable: false,
                defaultValue: false);

            migrationBuilder.AddColumn<string>(
                name: "ResponsibleNode",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "text",
                nullable: true);

            // Same pattern with an integer: every existing SynchronizationMasterClients row reads
            // State 0 after this step.
            migrationBuilder.AddColumn<int>(
                name: "State",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            // Hash and salt are kept in two separate nullable text columns. Rows that existed
            // before this step hold NULL in all four Management columns until the application
            // writes them.
            migrationBuilder.AddColumn<string>(
                name: "ManagementPasswordHash",
                schema: "public",
                table: "SynchronizationConfiguration",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ManagementPasswordSalt",
                schema: "public",
                table: "SynchronizationConfiguration",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ManagementUrl",
                schema: "public",
                table: "SynchronizationConfiguration",
                type: "text",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "ManagementUsername",
                schema: "public",
                table: "SynchronizationConfiguration",
                type: "text",
                nullable: true);

            // SynchronizationClientEvents gets the same nullable Headers column as
            // SynchronizationMasterEvents above, and SentDocumentArchiveSynchronizationEvent gets
            // it below.
            migrationBuilder.AddColumn<string>(
                name: "Headers",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "text",
                nullable: true);

            // Like State above, ClientState is NOT NULL with default 0, so existing
            // SynchronizationClient rows read 0.
            migrationBuilder.AddColumn<int>(
                name: "ClientState",
                schema: "public",
                table: "SynchronizationClient",
                type: "integer",
                nullable: false,
                defaultValue: 0);

            migrationBuilder.AddColumn<string>(
                name: "Headers",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "text",
                nullable: true);

            // Npgsql maps the CLR List<string> to a PostgreSQL text[] array column. Existing queue
            // rows hold NULL here, not an empty array.
            migrationBuilder.AddColumn<List<string>>(
                name: "Clients",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "text[]",
                nullable: true);

            // ClientsKey sits beside the array as plain nullable text. Nothing in this step fills
            // it from Clients, so both start as NULL on existing rows.
            migrationBuilder.AddColumn<string>(
                name: "ClientsKey",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "text",
                nullable: true);

            // IsActive stops being a plain column with default false and becomes a stored
            // generated column. PostgreSQL evaluates the CASE on every insert and update and keeps
            // the result on disk. Example: IsLocked false and DeleteDate NULL gives true, while
            // IsLocked true or any DeleteDate set gives false. A NULL IsLocked makes the
            // comparison NULL, so it falls to ELSE false. The CASE therefore never yields NULL,
            // even though the column stays nullable. PostgreSQL rejects explicit values written to
            // a generated column.
            migrationBuilder.AlterColumn<bool>(
                name: "IsActive",
                schema: "public",
                table: "Mission",
                type: "boolean",
                nullable: true,
                computedColumnSql: "(CASE WHEN \"IsLocked\" = false AND \"DeleteDate\" IS NULL THEN true ELSE false END)",
                stored: true,
                oldClrType: typeof(bool),
                oldType: "boolean",
                oldNullable: true,
                oldDefaultValue: false);

            // Each SynchronizationNodeLoads row belongs to a Site through SiteId. CountMessage and
            // Text are NOT NULL with no defaults, so every insert must supply them. Id and the
            // four DateTime columns fall back to database defaults when an insert omits them.
            migrationBuilder.CreateTable(
                name: "SynchronizationNodeLoads",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    DataBase = table.Column<string>(type: "text", nullable: true),
                    CountMessage = table.Column<int>(type: "integer", nullable: false),
                    ReportDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    CurrentDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: true),
                    Text = table.Column<bool>(type: "boolean", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastChangeDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    CreateBy = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastChangeBy = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Together with the gen_random_uuid() default on Id, this key lets an insert
                    // that omits Id get a fresh random UUID from the database.
                    table.PrimaryKey("PK_SynchronizationNodeLoads", x => x.Id);
                    // Restrict makes PostgreSQL refuse to delete a Site row while any load row
                    // still refers to it, so those rows have to go first. PostgreSQL does not
                    // index a referencing column on its own, which is why
                    // IX_SynchronizationNodeLoads_SiteId is created at the end of Up.
                    table.ForeignKey(
                        name: "FK_SynchronizationNodeLoads_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Same shape as the node-load table: Id and the dates default in the database, and
            // SiteName and ClientId are nullable text. IsActive is NOT NULL with no default, so
            // every insert must supply it.
            migrationBuilder.CreateTable(
                name: "SynchronizationSystemAssignments",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    SiteName = table.Column<string>(type: "text", nullable: true),
                    ClientId = table.Column<string>(type: "text", nullable: true),
                    IsActive = table.Column<bool>(type: "boolean", nullable: false),
                    CreationDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastChangeDate = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    CreateBy = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastChangeBy = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SynchronizationSystemAssignments", x => x.Id);
                    // As with the node-load table, Restrict blocks deleting a Site that still has
                    // assignment rows.
                    table.ForeignKey(
                        name: "FK_SynchronizationSystemAssignments_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // The filter keeps rows whose ExternalId is empty text out of the index, so any number
            // of them may share a SiteId. Two rows with the same SiteId and the same non-empty
            // ExternalId are rejected. A NULL ExternalId also stays out, because in SQL NULL <> ''
            // evaluates to NULL, not true. Most of the unique indexes below repeat this filter.
            migrationBuilder.CreateIndex(
                name: "IX_VideoStreamUrl_SiteId_ExternalId",
                schema: "public",
                table: "VideoStreamUrl",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // Non-unique indexes that lead with DeleteDate serve queries combining a DeleteDate
            // condition with the second column. Such an index can serve a condition on DeleteDate
            // alone, but not one on MissionId alone, which IX_Victim_MissionId covers next.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_DeleteDate_MissionId",
                schema: "public",
                table: "Victim",
                columns: new[] { "DeleteDate", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId",
                schema: "public",
                table: "Victim",
                column: "MissionId");

            // The added DeleteDate IS NULL means rows with a DeleteDate set no longer take part.
            // Example: a Victim with ExternalId "V1" and a DeleteDate does not block a new Victim
            // with "V1" in the same mission, while two such rows without a DeleteDate still
            // conflict.
            migrationBuilder.CreateIndex(
                name: "IX_Victim_MissionId_ExternalId",
                schema: "public",
                table: "Victim",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> '' AND \"DeleteDate\" IS NULL");

            // Two User indexes both lead with AccountDeactivated. The second one also serves
            // queries that filter on TypeOfUser together with it.
            migrationBuilder.CreateIndex(
                name: "IX_User_AccountDeactivated",
                schema: "public",
                table: "User",
                column: "AccountDeactivated");

            migrationBuilder.CreateIndex(
                name: "IX_User_AccountDeactivated_TypeOfUser",
                schema: "public",
                table: "User",
                columns: new[] { "AccountDeactivated", "TypeOfUser" });

            // The name ends in a tilde because EF Core cut it to PostgreSQL's 63-character
            // identifier limit. Anything that refers to this index by name must use the truncated
            // form exactly.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationMasterClientMissions_SynchronizationClientId~",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                columns: new[] { "SynchronizationClientId", "ShouldSynchronize", "LastPublishedDate" });

            // The three Symbol indexes are plain and non-unique, each keyed on the flag or
            // category column in its name.
            migrationBuilder.CreateIndex(
                name: "IX_Symbol_IsMissionSymbol_PredefinedSymbol",
                schema: "public",
                table: "Symbol",
                columns: new[] { "IsMissionSymbol", "PredefinedSymbol" });

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_IsResourceBaseSymbol",
                schema: "public",
                table: "Symbol",
                column: "IsResourceBaseSymbol");

            migrationBuilder.CreateIndex(
                name: "IX_Symbol_SymbolCategoryEnum",
                schema: "public",
                table: "Symbol",
                column: "SymbolCategoryEnum");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceType_SiteId_ExternalId",
                schema: "public",
                table: "ResourceType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_ResourceStreamUrl_ExternalId_SiteId",
                schema: "public",
                table: "ResourceStreamUrl",
                columns: new[] { "ExternalId", "SiteId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // The Resource indexes from here on all lead with DeleteDate, matching queries that
            // filter on deletion together with the named column.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_ExternalId",
                schema: "public",
                table: "Resource",
                columns: new[] { "DeleteDate", "ExternalId" });

            // This name is also truncated to 63 characters and ends in a tilde. The index still
            // covers all four columns listed.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_IsSingleMissionResource_IsActive_IsGrou~",
                schema: "public",
                table: "Resource",
                columns: new[] { "DeleteDate", "IsSingleMissionResource", "IsActive", "IsGroupingResource" });

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_ServiceType",
                schema: "public",
                table: "Resource",
                columns: new[] { "DeleteDate", "ServiceType" });

            migrationBuilder.CreateIndex(
                name: "IX_Resource_DeleteDate_TelemetryId",
                schema: "public",
                table: "Resource",
                columns: new[] { "DeleteDate", "TelemetryId" });

            // A Resource row enters this index only when ExternalId is neither empty nor NULL,
            // DeleteDate is NULL and IsSingleMissionResource is false. Rows failing any of these
            // conditions are left out of the index entirely.
            migrationBuilder.CreateIndex(
                name: "IX_Resource_SiteId_ExternalId_DeleteDate",
                schema: "public",
                table: "Resource",
                columns: new[] { "SiteId", "ExternalId", "DeleteDate" },
                unique: true,
                filter: "\"ExternalId\" <> '' AND \"ExternalId\" IS NOT NULL AND \"DeleteDate\" IS NULL AND \"IsSingleMissionResource\" = false");

            migrationBuilder.CreateIndex(
                name: "IX_RadioChannel_SiteId_ExternalId",
                schema: "public",
                table: "RadioChannel",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_DeleteDate_MissionId",
                schema: "public",
                table: "OrganogramArea",
                columns: new[] { "DeleteDate", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_DeleteDate_ParentAreaId_MissionId",
                schema: "public",
                table: "OrganogramArea",
                columns: new[] { "DeleteDate", "ParentAreaId", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionId_DepartmentStationId",
                schema: "public",
                table: "OrganogramArea",
                columns: new[] { "MissionId", "DepartmentStationId" });

            // Unlike Victim's filter, this one has no DeleteDate condition. An OrganogramArea row
            // with a DeleteDate set still holds its MissionId and ExternalId pair in the index.
            migrationBuilder.CreateIndex(
                name: "IX_OrganogramArea_MissionId_ExternalId",
                schema: "public",
                table: "OrganogramArea",
                columns: new[] { "MissionId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_MobileDevice_SiteId_ExternalId",
                schema: "public",
                table: "MobileDevice",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // Replaces the MissionId-only index dropped above and adds DepartmentStationId as a
            // second key.
            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_MissionId_DepartmentStationId",
                schema: "public",
                table: "MissionShareConfiguration",
                columns: new[] { "MissionId", "DepartmentStationId" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionShareConfiguration_SiteId_ExternalId",
                schema: "public",
                table: "MissionShareConfiguration",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResourceDevice_MonitoringId",
                schema: "public",
                table: "MissionResourceDevice",
                column: "MonitoringId");

            // MissionResource gets DeleteDate on its own plus two composites that lead with it.
            // The third composite's name is truncated to 63 characters and ends in a tilde.
            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate",
                schema: "public",
                table: "MissionResource",
                column: "DeleteDate");

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate_ResourceId",
                schema: "public",
                table: "MissionResource",
                columns: new[] { "DeleteDate", "ResourceId" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionResource_DeleteDate_ResourceMissionStatusEnum_Resour~",
                schema: "public",
                table: "MissionResource",
                columns: new[] { "DeleteDate", "ResourceMissionStatusEnum", "ResourceWorkingStatusEnum" });

            migrationBuilder.CreateIndex(
                name: "IX_MissionHistory_MissionId_MissionField",
                schema: "public",
                table: "MissionHistory",
                columns: new[] { "MissionId", "MissionField" });

            // Built after IsActive became a stored generated column, so it indexes the values
            // PostgreSQL computed from IsLocked and DeleteDate.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsActive",
                schema: "public",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsActive" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsElsBeingDeleted",
                schema: "public",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsElsBeingDeleted" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_DeleteDate_IsElsTakenover",
                schema: "public",
                table: "Mission",
                columns: new[] { "DeleteDate", "IsElsTakenover" });

            migrationBuilder.CreateIndex(
                name: "IX_Mission_IsElsTakenover",
                schema: "public",
                table: "Mission",
                column: "IsElsTakenover");

            // Rebuilt under the name dropped earlier, with the same empty-ExternalId filter as the
            // other per-site unique indexes.
            migrationBuilder.CreateIndex(
                name: "IX_Mission_SiteId_ExternalId",
                schema: "public",
                table: "Mission",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_Mission_StartDate",
                schema: "public",
                table: "Mission",
                column: "StartDate");

            migrationBuilder.CreateIndex(
                name: "IX_MessageType_SiteId_ExternalId",
                schema: "public",
                table: "MessageType",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_MessageSender_RoleId_DepartmentStationId_MissionId",
                schema: "public",
                table: "MessageSender",
                columns: new[] { "RoleId", "DepartmentStationId", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_MessageReceiver_RoleId_DepartmentStationId_MissionId",
                schema: "public",
                table: "MessageReceiver",
                columns: new[] { "RoleId", "DepartmentStationId", "MissionId" });

            migrationBuilder.CreateIndex(
                name: "IX_MessageAttachment_MessageId_ExternalId",
                schema: "public",
                table: "MessageAttachment",
                columns: new[] { "MessageId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_Message_SiteId_ExternalId_MissionId",
                schema: "public",
                table: "Message",
                columns: new[] { "SiteId", "ExternalId", "MissionId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // Status leads, so this serves lookups by Status alone or by Status together with a
            // DateReminder condition.
            migrationBuilder.CreateIndex(
                name: "IX_Message_Status_DateReminder",
                schema: "public",
                table: "Message",
                columns: new[] { "Status", "DateReminder" });

            // Keyed on MissionId first, then DateDeleted, for per-mission queries on feature rows.
            migrationBuilder.CreateIndex(
                name: "IX_MapStreamLayerFeatures_MissionId_DateDeleted",
                schema: "public",
                table: "MapStreamLayerFeatures",
                columns: new[] { "MissionId", "DateDeleted" });

            migrationBuilder.CreateIndex(
                name: "IX_MapLayer_LayerType",
                schema: "public",
                table: "MapLayer",
                column: "LayerType");

            migrationBuilder.CreateIndex(
                name: "IX_Map_MissionId",
                schema: "public",
                table: "Map",
                column: "MissionId");

            migrationBuilder.CreateIndex(
                name: "IX_LandmarkObject_Name",
                schema: "public",
                table: "LandmarkObject",
                column: "Name");

            migrationBuilder.CreateIndex(
                name: "IX_DepartmentStation_SiteId_ExternalId",
                schema: "public",
                table: "DepartmentStation",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // Damage pairs are scoped by AreaId rather than SiteId. The filter is the same one
            // used by the per-site indexes.
            migrationBuilder.CreateIndex(
                name: "IX_Damage_AreaId_ExternalId",
                schema: "public",
                table: "Damage",
                columns: new[] { "AreaId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            migrationBuilder.CreateIndex(
                name: "IX_AlarmKeyword_SiteId_ExternalId",
                schema: "public",
                table: "AlarmKeyword",
                columns: new[] { "SiteId", "ExternalId" },
                unique: true,
                filter: "\"ExternalId\" <> ''");

            // Not unique, so the cache table can hold several rows with the same Sid.
            migrationBuilder.CreateIndex(
                name: "IX_ActiveDirectoryGroupCache_Sid",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                column: "Sid");

            // The two indexes on the new tables come last because CreateIndex needs the table to
            // exist. Each covers a SiteId foreign key, which joins on SiteId and the Restrict
            // check on Site deletes can use.
            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationNodeLoads_SiteId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                column: "SiteId");

            migrationBuilder.CreateIndex(
                name: "IX_SynchronizationSystemAssignments_SiteId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                column: "SiteId");
        }
    }
}
