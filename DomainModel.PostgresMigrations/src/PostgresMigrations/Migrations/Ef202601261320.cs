/*
 * Moves every table listed in Up into the PostgreSQL "public" schema under its existing name. It
 * then adds two nullable columns to MissionResource, creates the AwareMappings table linked to
 * Resource and Site, and adds unique and lookup indexes. Each MigrationBuilder call only queues an
 * operation; EF Core turns the queue into SQL and runs it in the order written. That order
 * matters: every step after the moves names its tables as public.X. So the schema must exist, and
 * Resource, Site, MissionResource and ResourceTelemetryData must already be moved, before the
 * column, table and index steps run.
 */
using System;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    [DbContext(typeof(DataEntitiesContext))]
    [Migration("20260126122237_Ef202601261320")]
    public partial class Ef202601261320 : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Makes sure the target schema exists before any table is moved into it. On a database
            // where "public" is already present, this step changes nothing. Without it, the first
            // move would fail on a database that lacks the schema.
            migrationBuilder.EnsureSchema(
                name: "public");

            // Old and new names are identical, so this is not a real rename. Only the schema
            // changes, which PostgreSQL performs as ALTER TABLE ... SET SCHEMA. Rows are not
            // copied or rewritten; the table keeps its data and identity and only its catalog
            // entry changes. Because of that, the time taken does not grow with the number of
            // rows.
            migrationBuilder.RenameTable(
                name: "VideoStreamUrl",
                newName: "VideoStreamUrl",
                newSchema: "public");

            // PostgreSQL moves a table's own indexes and constraints with it on SET SCHEMA. The
            // primary key and indexes of this table therefore end up in "public" without a
            // separate step for each.
            migrationBuilder.RenameTable(
                name: "VictimTriageLocation",
                newName: "VictimTriageLocation",
                newSchema: "public");

            // Foreign keys and views refer to tables by internal identity, not by schema-qualified
            // name. A constraint between two tables in this list keeps working whichever table
            // moves first, so the order of these moves has no effect on each other.
            migrationBuilder.RenameTable(
                name: "VictimTriageHistory",
                newName: "VictimTriageHistory",
                newSchema: "public");

            // Sequences owned by a table's columns, such as those behind serial or identity keys,
            // are moved along with the table. Inserts that rely on generated keys keep working
            // after the move.
            migrationBuilder.RenameTable(
                name: "VictimTelemetryData",
                newName: "VictimTelemetryData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimParameters",
                newName: "VictimParameters",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimObservationHint",
                newName: "VictimObservationHint",
                newSchema: "public");

            // Each move is a separate statement that names the table exactly. If a listed table
            // does not exist under that name in the schema the unqualified name resolves to, the
            // statement fails and the migration does not complete.
            migrationBuilder.RenameTable(
                name: "VictimMarkerHistory",
                newName: "VictimMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimInjuryPoint",
                newName: "VictimInjuryPoint",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimHistory",
                newName: "VictimHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimFavouriteForRole",
                newName: "VictimFavouriteForRole",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "VictimDiagnoseHint",
                newName: "VictimDiagnoseHint",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Victim",
                newName: "Victim",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserTypeActiveDirectoryGroup",
                newName: "UserTypeActiveDirectoryGroup",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserSetting",
                newName: "UserSetting",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserRole",
                newName: "UserRole",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserResourceType",
                newName: "UserResourceType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserResourceRole",
                newName: "UserResourceRole",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserRefreshToken",
                newName: "UserRefreshToken",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "UserDepartmentStation",
                newName: "UserDepartmentStation",
                newSchema: "public");

            // "User" is a reserved word in PostgreSQL. The Npgsql SQL generator double-quotes
            // identifiers, so the statement is still valid here.
            migrationBuilder.RenameTable(
                name: "User",
                newName: "User",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "TranslationOverwrites",
                newName: "TranslationOverwrites",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "TrainingSimulatorTimer",
                newName: "TrainingSimulatorTimer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "TelematicsDeviceStatus",
                newName: "TelematicsDeviceStatus",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationMasterEvents",
                newName: "SynchronizationMasterEvents",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationMasterClients",
                newName: "SynchronizationMasterClients",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationMasterClientMissions",
                newName: "SynchronizationMasterClientMissions",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationMasterClientDepartmentStation",
                newName: "SynchronizationMasterClientDepartmentStation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationMaster",
                newName: "SynchronizationMaster",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationConfiguration",
                newName: "SynchronizationConfiguration",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationClientMissions",
                newName: "SynchronizationClientMissions",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationClientEvents",
                newName: "SynchronizationClientEvents",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationClientAvailableDepartmentStation",
                newName: "SynchronizationClientAvailableDepartmentStation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SynchronizationClient",
                newName: "SynchronizationClient",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SymbolDefinitions",
                newName: "SymbolDefinitions",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Symbol",
                newName: "Symbol",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "StockItems",
                newName: "StockItems",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SpecialEquipment",
                newName: "SpecialEquipment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SiteSetting",
                newName: "SiteSetting",
                newSchema: "public");

            // Site has to be in "public" before the AwareMappings foreign key at the end of Up.
            // That key names principalSchema "public" and principalTable "Site", and it would not
            // find the table in its old schema.
            migrationBuilder.RenameTable(
                name: "Site",
                newName: "Site",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationWeather",
                newName: "SimulationWeather",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationTimer",
                newName: "SimulationTimer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationMessageSender",
                newName: "SimulationMessageSender",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationMessageReceiver",
                newName: "SimulationMessageReceiver",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationMessageAttachment",
                newName: "SimulationMessageAttachment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationMessage",
                newName: "SimulationMessage",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationInformation",
                newName: "SimulationInformation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SimulationEvent",
                newName: "SimulationEvent",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SentDocumentArchiveSynchronizationEvent",
                newName: "SentDocumentArchiveSynchronizationEvent",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "SecurityToken",
                newName: "SecurityToken",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "RoleResourceType",
                newName: "RoleResourceType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "RoleDepartmentStation",
                newName: "RoleDepartmentStation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "RoleActiveDirectoryGroup",
                newName: "RoleActiveDirectoryGroup",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Role",
                newName: "Role",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceView",
                newName: "ResourceView",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceTypeDepartmentStation",
                newName: "ResourceTypeDepartmentStation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceType",
                newName: "ResourceType",
                newSchema: "public");

            // The unique index on TelemetryId added near the end of Up addresses this table as
            // public.ResourceTelemetryData. That only works because this move has already run.
            migrationBuilder.RenameTable(
                name: "ResourceTelemetryData",
                newName: "ResourceTelemetryData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceStreamUrl",
                newName: "ResourceStreamUrl",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceStream",
                newName: "ResourceStream",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceSpecialEquipment",
                newName: "ResourceSpecialEquipment",
                newSchema: "public");

            // Quoted identifiers are case-sensitive in PostgreSQL. "ResourcesFmsColors" here and
            // "ResourceFMSHistory" below are matched letter for letter, so "Fms" and "FMS" must be
            // spelled exactly as the existing tables are named.
            migrationBuilder.RenameTable(
                name: "ResourcesFmsColors",
                newName: "ResourcesFmsColors",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourcePositionHistory",
                newName: "ResourcePositionHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceHistory",
                newName: "ResourceHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceGroupTemplateMember",
                newName: "ResourceGroupTemplateMember",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceGroupTemplateDevice",
                newName: "ResourceGroupTemplateDevice",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceGroupTemplate",
                newName: "ResourceGroupTemplate",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceGroupNameHint",
                newName: "ResourceGroupNameHint",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceFMSHistory",
                newName: "ResourceFMSHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceDeviceHistory",
                newName: "ResourceDeviceHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ResourceDevice",
                newName: "ResourceDevice",
                newSchema: "public");

            // Resource is the principal table of the AwareMappings ResourceId foreign key,
            // declared with principalSchema "public". The table must sit there before CreateTable
            // runs.
            migrationBuilder.RenameTable(
                name: "Resource",
                newName: "Resource",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "RequestedMaterials",
                newName: "RequestedMaterials",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Report",
                newName: "Report",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "ReceivedDocumentArchiveSynchronizationEvent",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "RadioChannel",
                newName: "RadioChannel",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PredefinedResourceImportTypeMapping",
                newName: "PredefinedResourceImportTypeMapping",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PredefinedMessage",
                newName: "PredefinedMessage",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PredefinedMaterials",
                newName: "PredefinedMaterials",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PredefinedEnforcementContact",
                newName: "PredefinedEnforcementContact",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PlannedMessageSender",
                newName: "PlannedMessageSender",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PlannedMessageReceiver",
                newName: "PlannedMessageReceiver",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PlannedMessageAttachment",
                newName: "PlannedMessageAttachment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "PlannedMessage",
                newName: "PlannedMessage",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Picture",
                newName: "Picture",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Personnel",
                newName: "Personnel",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrganogramTemplateMission",
                newName: "OrganogramTemplateMission",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrganogramAreaPredefinedData",
                newName: "OrganogramAreaPredefinedData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrganogramAreaMarkerHistory",
                newName: "OrganogramAreaMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrganogramAreaHistory",
                newName: "OrganogramAreaHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrganogramArea",
                newName: "OrganogramArea",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "OrderedMaterials",
                newName: "OrderedMaterials",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MobileDeviceResource",
                newName: "MobileDeviceResource",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MobileDeviceDepartment",
                newName: "MobileDeviceDepartment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MobileDevice",
                newName: "MobileDevice",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionShareConfiguration",
                newName: "MissionShareConfiguration",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceTargetPositionHistory",
                newName: "MissionResourceTargetPositionHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceStatusHistory",
                newName: "MissionResourceStatusHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceStaticMapPositionHistory",
                newName: "MissionResourceStaticMapPositionHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceStaticMapPosition",
                newName: "MissionResourceStaticMapPosition",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceSSRResult",
                newName: "MissionResourceSSRResult",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceSSRData",
                newName: "MissionResourceSSRData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourcePersonnel",
                newName: "MissionResourcePersonnel",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceMarkerHistory",
                newName: "MissionResourceMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceHistoryV2",
                newName: "MissionResourceHistoryV2",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceExternalDataHistory",
                newName: "MissionResourceExternalDataHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceExternalData",
                newName: "MissionResourceExternalData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceDevice",
                newName: "MissionResourceDevice",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionResourceAlarmDateHistory",
                newName: "MissionResourceAlarmDateHistory",
                newSchema: "public");

            // The two AddColumn steps after the moves target schema "public" and table
            // "MissionResource". They depend on this move having taken place first.
            migrationBuilder.RenameTable(
                name: "MissionResource",
                newName: "MissionResource",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionPriority",
                newName: "MissionPriority",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionHistory",
                newName: "MissionHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionEquipmentResource",
                newName: "MissionEquipmentResource",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionEquipment",
                newName: "MissionEquipment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionEnforcementInformation",
                newName: "MissionEnforcementInformation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionDepartmentData",
                newName: "MissionDepartmentData",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MissionChecklistState",
                newName: "MissionChecklistState",
                newSchema: "public");

            // Moving a table takes an ACCESS EXCLUSIVE lock on it. Queries against this table wait
            // until the lock is released.
            migrationBuilder.RenameTable(
                name: "Mission",
                newName: "Mission",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageTypeReceiver",
                newName: "MessageTypeReceiver",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageType",
                newName: "MessageType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageSubType",
                newName: "MessageSubType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageSender",
                newName: "MessageSender",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageRelation",
                newName: "MessageRelation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageReceiverGroupMember",
                newName: "MessageReceiverGroupMember",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageReceiverGroup",
                newName: "MessageReceiverGroup",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageReceiver",
                newName: "MessageReceiver",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageNumber",
                newName: "MessageNumber",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageMarkerHistory",
                newName: "MessageMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageHistory",
                newName: "MessageHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageForTrainingSimulatorConnection",
                newName: "MessageForTrainingSimulatorConnection",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageForTrainingSimulator",
                newName: "MessageForTrainingSimulator",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageFavouriteForRole",
                newName: "MessageFavouriteForRole",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MessageAttachment",
                newName: "MessageAttachment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Message",
                newName: "Message",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MaterialRequests",
                newName: "MaterialRequests",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MaterialRequestHistory",
                newName: "MaterialRequestHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapUserSetting",
                newName: "MapUserSetting",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapStreamLayerFeatures",
                newName: "MapStreamLayerFeatures",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapSetting",
                newName: "MapSetting",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapPredefinedLayerGroupLayer",
                newName: "MapPredefinedLayerGroupLayer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapPredefinedLayerGroup",
                newName: "MapPredefinedLayerGroup",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapPredefinedLayer",
                newName: "MapPredefinedLayer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapMarkerHistory",
                newName: "MapMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapMarker",
                newName: "MapMarker",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapLinkedMap",
                newName: "MapLinkedMap",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapLayer",
                newName: "MapLayer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapHistoricalVersion",
                newName: "MapHistoricalVersion",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapEventBuffer",
                newName: "MapEventBuffer",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapEvent",
                newName: "MapEvent",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "MapElement",
                newName: "MapElement",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Map",
                newName: "Map",
                newSchema: "public");

            // "MANVs" is quoted like every other name, so its mixed case is preserved. A table
            // stored under any other casing would not be found.
            migrationBuilder.RenameTable(
                name: "MANVs",
                newName: "MANVs",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Logo",
                newName: "Logo",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LicenseActivation",
                newName: "LicenseActivation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LardisConfiguration",
                newName: "LardisConfiguration",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectType",
                newName: "LandmarkObjectType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectShareConfiguration",
                newName: "LandmarkObjectShareConfiguration",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectRescueWard",
                newName: "LandmarkObjectRescueWard",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectRescue",
                newName: "LandmarkObjectRescue",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectPreventiveFPDistributor",
                newName: "LandmarkObjectPreventiveFPDistributor",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectPreventiveFP",
                newName: "LandmarkObjectPreventiveFP",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectManagerTaskNoteHint",
                newName: "LandmarkObjectManagerTaskNoteHint",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectManagerTaskAttachment",
                newName: "LandmarkObjectManagerTaskAttachment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectManagerTask",
                newName: "LandmarkObjectManagerTask",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectHistory",
                newName: "LandmarkObjectHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectHazardInnerItem",
                newName: "LandmarkObjectHazardInnerItem",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectHazard",
                newName: "LandmarkObjectHazard",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectFireDepartmentOtherItem",
                newName: "LandmarkObjectFireDepartmentOtherItem",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectFireDepartment",
                newName: "LandmarkObjectFireDepartment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectEquipmentHistory",
                newName: "LandmarkObjectEquipmentHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectEquipment",
                newName: "LandmarkObjectEquipment",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectDocumentType",
                newName: "LandmarkObjectDocumentType",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectDocument",
                newName: "LandmarkObjectDocument",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectContactIncidentPerson",
                newName: "LandmarkObjectContactIncidentPerson",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectContactEntry",
                newName: "LandmarkObjectContactEntry",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectContact",
                newName: "LandmarkObjectContact",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObjectCategory",
                newName: "LandmarkObjectCategory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "LandmarkObject",
                newName: "LandmarkObject",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "InputForms",
                newName: "InputForms",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Filter",
                newName: "Filter",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ExtendedProperty",
                newName: "ExtendedProperty",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "EwsTokenCacheEntities",
                newName: "EwsTokenCacheEntities",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "EventDispatches",
                newName: "EventDispatches",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "EntityExtendedProperty",
                newName: "EntityExtendedProperty",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "EnforcementTask",
                newName: "EnforcementTask",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "EnforcementContact",
                newName: "EnforcementContact",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Email",
                newName: "Email",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ElsMissionTakeOverHistory",
                newName: "ElsMissionTakeOverHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DaltarixLayerSettings",
                newName: "DaltarixLayerSettings",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DocumentArchiveShare",
                newName: "DocumentArchiveShare",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DocumentArchiveProcessingQueue",
                newName: "DocumentArchiveProcessingQueue",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DistrictDistance",
                newName: "DistrictDistance",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "District",
                newName: "District",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DepartmentStationActiveDirectoryGroup",
                newName: "DepartmentStationActiveDirectoryGroup",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DepartmentStation",
                newName: "DepartmentStation",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DepartmentSetting",
                newName: "DepartmentSetting",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DatabaseEventLog",
                newName: "DatabaseEventLog",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "DamageMarkerHistory",
                newName: "DamageMarkerHistory",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Damage",
                newName: "Damage",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmTimelineEvent",
                newName: "CrmTimelineEvent",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmTask",
                newName: "CrmTask",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmShiftScheduleRole",
                newName: "CrmShiftScheduleRole",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmShiftScheduleEntry",
                newName: "CrmShiftScheduleEntry",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmShiftSchedule",
                newName: "CrmShiftSchedule",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CrmShiftDefinition",
                newName: "CrmShiftDefinition",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Counties",
                newName: "Counties",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "CommunicationDevice",
                newName: "CommunicationDevice",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ColorEntity",
                newName: "ColorEntity",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "City",
                newName: "City",
                newSchema: "public");

            // This name and the one on the next move differ only in letter case: "BraneMex"
            // against "Branemex". Under quoting they are distinct identifiers, so each must match
            // its existing table exactly.
            migrationBuilder.RenameTable(
                name: "BraneMexLiveApiUser",
                newName: "BraneMexLiveApiUser",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "BranemexAgentStatus",
                newName: "BranemexAgentStatus",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Checklist",
                newName: "Checklist",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Blacklist",
                newName: "Blacklist",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "AppSettings",
                newName: "AppSettings",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ApplicationState",
                newName: "ApplicationState",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ApplicationEventLog",
                newName: "ApplicationEventLog",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "AlarmKeyword",
                newName: "AlarmKeyword",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "AlarmDetail",
                newName: "AlarmDetail",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "Address",
                newName: "Address",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ActiveDirectoryUserCache",
                newName: "ActiveDirectoryUserCache",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ActiveDirectoryGroupCache",
                newName: "ActiveDirectoryGroupCache",
                newSchema: "public");

            migrationBuilder.RenameTable(
                name: "ActiveDirectoryGroup",
                newName: "ActiveDirectoryGroup",
                newSchema: "public");

            // Last of the schema moves. From here on, every table the remaining steps touch is
            // addressed as public.X.
            migrationBuilder.RenameTable(
                name: "AbbreviationDescription",
                newName: "AbbreviationDescription",
                newSchema: "public");

            // Nullable with no default, so rows already in MissionResource get NULL. Adding it as
            // non-nullable would require a default value for those existing rows.
            migrationBuilder.AddColumn<Guid>(
                name: "AwareMappingId",
                schema: "public",
                table: "MissionResource",
                type: "uuid",
                nullable: true);

            // Also nullable, for the same reason. Existing rows receive NULL and inserts may leave
            // it out.
            migrationBuilder.AddColumn<string>(
                name: "TelemetryId",
                schema: "public",
                table: "MissionResource",
                type: "text",
                nullable: true);

            // The server fills Id with gen_random_uuid() and the four timestamp columns from now()
            // when an insert leaves them out. now() returns the start time of the current
            // transaction. A row inserted with all four timestamps omitted therefore gets four
            // identical values, and rows inserted in the same transaction share them. CreatedById
            // is non-nullable with no default, so an insert that omits it is rejected with a
            // not-null violation.
            migrationBuilder.CreateTable(
                name: "AwareMappings",
                schema: "public",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "uuid", nullable: false, defaultValueSql: "gen_random_uuid()"),
                    ResourceId = table.Column<Guid>(type: "uuid", nullable: true),
                    SiteId = table.Column<Guid>(type: "uuid", nullable: true),
                    TelemetryId = table.Column<string>(type: "text", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastEditedAt = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastModifiedAt = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    LastSeenAt = table.Column<DateTime>(type: "timestamp with time zone", nullable: false, defaultValueSql: "now() at time zone 'utc'"),
                    CreatedById = table.Column<Guid>(type: "uuid", nullable: false)
                },
                constraints: table =>
                {
                    // Id alone is the primary key. Any insert that supplies its own Id must pick
                    // one not already used, otherwise it fails on PK_AwareMappings.
                    table.PrimaryKey("PK_AwareMappings", x => x.Id);
                    // ResourceId is uuid so its type matches Resource.Id; a foreign key requires
                    // both columns to have the same type. When a Resource is deleted, its mapping
                    // row is kept and ResourceId becomes NULL, so the TelemetryId and SiteId on
                    // that row survive.
                    table.ForeignKey(
                        name: "FK_AwareMappings_Resource_ResourceId",
                        column: x => x.ResourceId,
                        principalSchema: "public",
                        principalTable: "Resource",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.SetNull);
                    // Restrict makes deleting a Site fail while any mapping row still points at
                    // it. For example, if two rows have SiteId S, a DELETE of S is rejected. Both
                    // rows must first be deleted or have their SiteId changed. A row with SiteId
                    // NULL does not block any deletion.
                    table.ForeignKey(
                        name: "FK_AwareMappings_Site_SiteId",
                        column: x => x.SiteId,
                        principalSchema: "public",
                        principalTable: "Site",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Restrict);
                });

            // Creating a unique index on an existing table checks the rows already there. If two
            // rows in ResourceTelemetryData already share a non-null TelemetryId, index creation
            // fails and the migration stops. Rows with NULL TelemetryId do not collide, because
            // PostgreSQL treats NULLs as distinct in unique indexes by default.
            migrationBuilder.CreateIndex(
                name: "IX_ResourceTelemetryData_TelemetryId",
                schema: "public",
                table: "ResourceTelemetryData",
                column: "TelemetryId",
                unique: true);

            // Allows at most one mapping per non-null ResourceId: a second row with ResourceId A
            // is rejected. Any number of rows may have ResourceId NULL, including rows set to NULL
            // when their Resource is deleted. So several deletions never cause a unique violation.
            // The index also serves the lookup that the SetNull action performs on each Resource
            // deletion.
            migrationBuilder.CreateIndex(
                name: "IX_AwareMappings_ResourceId",
                schema: "public",
                table: "AwareMappings",
                column: "ResourceId",
                unique: true);

            // Not unique, so one Site may have many mappings. PostgreSQL does not index foreign
            // key columns on its own. This index lets the Restrict check on Site deletion find
            // referencing rows without scanning the whole table.
            migrationBuilder.CreateIndex(
                name: "IX_AwareMappings_SiteId",
                schema: "public",
                table: "AwareMappings",
                column: "SiteId");

            // A non-null TelemetryId can appear in only one mapping row. For example, inserting
            // "t1" twice fails on the second insert. Rows with a NULL TelemetryId are not limited
            // by this index.
            migrationBuilder.CreateIndex(
                name: "IX_AwareMappings_TelemetryId",
                schema: "public",
                table: "AwareMappings",
                column: "TelemetryId",
                unique: true);
        }
    }
}
