using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable
#pragma warning disable CA1814 // Prefer jagged arrays over multidimensional

namespace DomainModel.PostgresMigrations.Migrations
{
    /// <inheritdoc />
    public partial class PgUpdateHubColumns : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VideoStreamUrl",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VideoStreamUrl",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimTriageLocation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTriageLocation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimTriageHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTriageHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimTelemetryData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTelemetryData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimParameters",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimParameters",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimObservationHint",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimObservationHint",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimInjuryPoint",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimInjuryPoint",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimFavouriteForRole",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimFavouriteForRole",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "VictimDiagnoseHint",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimDiagnoseHint",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Victim",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Victim",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserSetting",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserSetting",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserRole",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserRole",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserResourceType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserResourceType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserResourceRole",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserResourceRole",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserRefreshToken",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserRefreshToken",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "UserDepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserDepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "User",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "User",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "TranslationOverwrites",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "TranslationOverwrites",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "TrainingSimulatorTimer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationNodeLoads",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterEvents",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClients",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClients",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMaster",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMaster",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientMissions",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientMissions",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientEvents",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientEvents",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClient",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClient",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SymbolDefinitions",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SymbolDefinitions",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Symbol",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Symbol",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Supplier",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Supplier",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "StockItems",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "StockItems",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SpecialEquipment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SpecialEquipment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SiteSetting",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SiteSetting",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationWeather",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationWeather",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationTimer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationTimer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageSender",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageSender",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageReceiver",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageReceiver",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageAttachment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageAttachment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationMessage",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessage",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationInformation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationInformation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SimulationEvent",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationEvent",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "SecurityToken",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "SecurityToken",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "RoleResourceType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleResourceType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "RoleDepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleDepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Role",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Role",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceView",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceView",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceTelemetryData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceTelemetryData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceStreamUrl",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceStreamUrl",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceStream",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceStream",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceSpecialEquipment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourcesFmsColors",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourcesFmsColors",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourcePositionHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourcePositionHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplate",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplate",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupNameHint",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupNameHint",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceFMSHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceFMSHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceDeviceHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceDeviceHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ResourceDevice",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceDevice",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Resource",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Resource",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "RequestedMaterials",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "RequestedMaterials",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Report",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Report",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "RadioChannel",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "RadioChannel",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PredefinedMessage",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedMessage",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedEnforcementContact",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageSender",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageSender",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageReceiver",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageReceiver",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageAttachment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageAttachment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "PlannedMessage",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessage",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Picture",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Picture",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Personnel",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Personnel",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrganogramTemplateMission",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramTemplateMission",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrganogramArea",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramArea",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "OrderedMaterials",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrderedMaterials",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MobileDeviceResource",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDeviceResource",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MobileDeviceDepartment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDeviceDepartment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MobileDevice",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDevice",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionShareConfiguration",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionShareConfiguration",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStatusHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceSSRResult",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceSSRResult",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceSSRData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceSSRData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourcePersonnel",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourcePersonnel",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceHistoryV2",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceExternalData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceExternalData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceDevice",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceDevice",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionResource",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResource",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionPriority",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionPriority",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionEquipmentResource",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEquipmentResource",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionEquipment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEquipment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionEnforcementInformation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEnforcementInformation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionDepartmentData",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionDepartmentData",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MissionChecklistState",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionChecklistState",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Mission",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Mission",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageTypeReceiver",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageTypeReceiver",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageSubType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageSubType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageSender",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageSender",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageRelation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageRelation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiverGroupMember",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageReceiverGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiverGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageReceiver",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiver",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageNumber",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageNumber",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageForTrainingSimulator",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageFavouriteForRole",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageFavouriteForRole",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MessageAttachment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageAttachment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Message",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Message",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MaterialRequests",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequests",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MaterialRequestHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequestHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MaterialRequestDocument",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequestDocument",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapUserSetting",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapUserSetting",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapSetting",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapSetting",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapMarker",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapMarker",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapLinkedMap",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapLinkedMap",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapLayer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapLayer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapHistoricalVersion",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapHistoricalVersion",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapEventBuffer",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapEventBuffer",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapEvent",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapEvent",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "MapElement",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapElement",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Map",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Map",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Logo",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Logo",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LardisConfiguration",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LardisConfiguration",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectRescue",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectRescue",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHazard",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHazard",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectEquipment",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectDocument",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectDocument",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContact",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContact",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectCategory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectCategory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "LandmarkObject",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObject",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Filter",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Filter",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ExternalOrderItem",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrderItem",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ExternalOrderDocument",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrderDocument",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ExternalOrder",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrder",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ExtendedProperty",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExtendedProperty",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "EventDispatches",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "EventDispatches",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "EntityExtendedProperty",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "EntityExtendedProperty",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "EnforcementTask",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "EnforcementTask",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "EnforcementContact",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "EnforcementContact",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Email",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Email",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DocumentArchiveShare",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DocumentArchiveShare",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DistrictDistance",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DistrictDistance",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "District",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "District",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DepartmentStation",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentStation",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DepartmentSetting",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentSetting",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DatabaseEventLog",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DatabaseEventLog",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "DamageMarkerHistory",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "DamageMarkerHistory",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Damage",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Damage",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmTimelineEvent",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmTimelineEvent",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmTask",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmTask",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftScheduleRole",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmShiftSchedule",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftSchedule",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CrmShiftDefinition",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftDefinition",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Counties",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Counties",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "CommunicationDevice",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "CommunicationDevice",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ColorEntity",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ColorEntity",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "City",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "City",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Checklist",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Checklist",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "BranemexAgentStatus",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "BranemexAgentStatus",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Blacklist",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Blacklist",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "AwareMappings",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "AwareMappings",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ApplicationState",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ApplicationState",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ApplicationEventLog",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ApplicationEventLog",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "AlarmKeyword",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "AlarmKeyword",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "AlarmDetail",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "AlarmDetail",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "Address",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "Address",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryGroup",
                newName: "HubPropagationId");

            migrationBuilder.RenameColumn(
                name: "HubId",
                schema: "public",
                table: "AbbreviationDescription",
                newName: "HubSourceNode");

            migrationBuilder.RenameColumn(
                name: "HubChangedByNode",
                schema: "public",
                table: "AbbreviationDescription",
                newName: "HubPropagationId");

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VideoStreamUrl",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTriageLocation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTriageHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTelemetryData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimParameters",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimObservationHint",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Victim",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserSetting",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserRole",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserResourceType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserResourceRole",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserRefreshToken",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "UserDepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "User",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "TranslationOverwrites",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMaster",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClient",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SymbolDefinitions",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Symbol",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Supplier",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "StockItems",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SpecialEquipment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SiteSetting",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationWeather",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationTimer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageSender",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessage",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationInformation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationEvent",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "SecurityToken",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleResourceType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Role",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceView",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceStream",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceDevice",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Resource",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "RequestedMaterials",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Report",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "RadioChannel",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedMessage",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageSender",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessage",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Picture",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Personnel",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramArea",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "OrderedMaterials",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDeviceResource",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDevice",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceDevice",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResource",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionPriority",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEquipment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionDepartmentData",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionChecklistState",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Mission",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageSubType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageSender",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageRelation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiver",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageNumber",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageAttachment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Message",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequests",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapUserSetting",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapSetting",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapMarker",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapLinkedMap",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapLayer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapEventBuffer",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapEvent",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "MapElement",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Map",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Logo",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LardisConfiguration",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObject",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Filter",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrderItem",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrder",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ExtendedProperty",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "EventDispatches",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "EnforcementTask",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "EnforcementContact",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Email",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DistrictDistance",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "District",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentStation",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentSetting",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DatabaseEventLog",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Damage",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmTask",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Counties",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "CommunicationDevice",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ColorEntity",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "City",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Checklist",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Blacklist",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "AwareMappings",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ApplicationState",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ApplicationEventLog",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "AlarmKeyword",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "AlarmDetail",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "Address",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "timestamp with time zone",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubClusterId",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubEntityId",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<DateTime>(
                name: "HubTimestamp",
                schema: "public",
                table: "AbbreviationDescription",
                type: "timestamp with time zone",
                nullable: true);
        }

        /// <summary>
        /// Reverts every data table to the earlier hub column layout: three columns are dropped on
        /// each table, then two are renamed back. EF Core wraps a migration in one transaction by
        /// default, and PostgreSQL DDL is transactional, so a failure on any table undoes all of
        /// the steps before it. After a successful run EF Core removes this migration's row from
        /// its history table. Running this again by hand would fail at the first DropColumn,
        /// because that column is already gone.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Drop phase. Each table loses HubClusterId, HubEntityId and HubTimestamp, and the
            // values stored in them are discarded; nothing here copies them anywhere first. The
            // generated DROP COLUMN has no IF EXISTS, so a table that lacks one of these columns
            // stops the whole rollback.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VideoStreamUrl");

            // HubEntityId is dropped, not renamed. None of the three dropped names equals HubId or
            // HubChangedByNode, so the renames further down never need a name freed up here. The
            // drops and renames on one table could therefore run in either order.
            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VideoStreamUrl");

            // Last of the three drops for this table. PostgreSQL also drops indexes and
            // constraints built only on a dropped column. Without CASCADE, the drop fails when a
            // view or another table's foreign key depends on it. Each drop takes an exclusive lock
            // on its table, held until the whole migration commits, so every table touched so far
            // stays locked until the end.
            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VideoStreamUrl");

            // Every table below repeats the same three drops in the same order. A table that gets
            // them must also get both renames in the second half, or it is left half reverted.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTriageLocation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTriageHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimParameters");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimObservationHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimInjuryPoint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "VictimDiagnoseHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Victim");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserResourceRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserRefreshToken");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "UserDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "UserDepartmentStation");

            // User is a reserved word in PostgreSQL. The provider quotes table and column names,
            // which makes this name usable here. It also makes every name case-sensitive, so the
            // spelling must match the table exactly.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "User");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "TranslationOverwrites");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "TrainingSimulatorTimer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "TrainingSimulatorTimer");

            // The synchronisation tables get the same treatment as every other table; nothing in
            // this method treats them specially.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationSystemAssignments");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationNodeLoads");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterEvents");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClients");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClientMissions");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationMaster");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientMissions");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientEvents");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SynchronizationClient");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SymbolDefinitions");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Symbol");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Supplier");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "StockItems");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SiteSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationWeather");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationTimer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageSender");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationMessage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationInformation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SimulationEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "SecurityToken");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "RoleActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Role");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceView");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceTypeDepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceTelemetryData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceStreamUrl");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceStream");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceSpecialEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceSpecialEquipment");

            // ResourcesFmsColors and ResourceFMSHistory below differ in the plural and in the
            // casing of the same letters. As quoted identifiers, each must be written exactly as
            // its table was created.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourcesFmsColors");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourcePositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplateMember");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplateDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupTemplate");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceGroupNameHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceGroupNameHint");

            // Upper-case FMS here, against Fms in ResourcesFmsColors; the two spellings are not
            // interchangeable as quoted names.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceFMSHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceDeviceHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Resource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "RequestedMaterials");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Report");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "RadioChannel");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedMessage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PredefinedEnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageSender");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "PlannedMessage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Picture");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Personnel");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramTemplateMission");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaPredefinedData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramAreaHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrganogramArea");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "OrderedMaterials");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDeviceResource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDeviceDepartment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MobileDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStatusHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceStaticMapPosition");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceSSRResult");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceSSRData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourcePersonnel");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceMarkerHistory");

            // MissionResourceHistoryV2 is its own table and needs its own three drops; the
            // MissionResource block does not cover it.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceHistoryV2");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceExternalDataHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceExternalData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionResource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionPriority");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEquipmentResource");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionEnforcementInformation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionDepartmentData");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MissionChecklistState");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Mission");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageTypeReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageSubType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageSender");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageRelation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiverGroupMember");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiverGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageReceiver");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageNumber");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageForTrainingSimulator");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageFavouriteForRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MessageAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Message");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequests");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequestHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MaterialRequestDocument");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapUserSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapSetting");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayerGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapPredefinedLayer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapMarker");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapLinkedMap");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapLayer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapHistoricalVersion");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapEventBuffer");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "MapElement");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Map");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Logo");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LardisConfiguration");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectRescueWard");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectRescue");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectManagerTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectHazard");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectFireDepartment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectEquipment");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectDocumentType");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectDocument");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContactEntry");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectContact");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObjectCategory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "LandmarkObject");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Filter");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrderItem");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrderDocument");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ExternalOrder");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "EventDispatches");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "EntityExtendedProperty");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "EnforcementTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "EnforcementContact");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Email");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ElsMissionTakeOverHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DocumentArchiveShare");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DistrictDistance");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "District");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentStation");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DepartmentSetting");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DepartmentSetting");

            // Dropping a column in PostgreSQL only marks it as dropped and does not rewrite the
            // table. The cost therefore does not grow with row count, and the space comes back
            // only as rows are later rewritten.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DatabaseEventLog");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "DamageMarkerHistory");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Damage");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmTimelineEvent");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmTask");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftScheduleRole");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftScheduleEntry");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftSchedule");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CrmShiftDefinition");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Counties");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "CommunicationDevice");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ColorEntity");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "City");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "BranemexAgentStatus");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Checklist");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Blacklist");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "AwareMappings");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ApplicationState");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ApplicationEventLog");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "AlarmKeyword");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "AlarmDetail");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "Address");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryUserCache");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryGroupCache");

            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "ActiveDirectoryGroup");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "ActiveDirectoryGroup");

            // Last table of the drop phase. The list runs in descending name order, and the rename
            // phase walks the same tables in the same order. Comparing the two halves side by side
            // shows any table left out of one of them.
            migrationBuilder.DropColumn(
                name: "HubClusterId",
                schema: "public",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubEntityId",
                schema: "public",
                table: "AbbreviationDescription");

            migrationBuilder.DropColumn(
                name: "HubTimestamp",
                schema: "public",
                table: "AbbreviationDescription");

            // Rename phase. RenameColumn changes only the name; type, nullability, default and
            // stored values stay, so HubId ends up holding exactly what HubSourceNode held.
            // Indexes and constraints on the column follow it, but their own names are left as
            // they were. The rename fails if HubSourceNode is missing or HubId already exists on
            // the table.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VideoStreamUrl",
                newName: "HubId");

            // The pairing is fixed on every table: HubSourceNode goes back to HubId, and
            // HubPropagationId goes back to HubChangedByNode. Swapping the two targets would raise
            // no error, but each value would end up under the other column's name.
            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VideoStreamUrl",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimTriageLocation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimTriageLocation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimTriageHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimTriageHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimTelemetryData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimTelemetryData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimParameters",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimParameters",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimObservationHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimObservationHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimInjuryPoint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimInjuryPoint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimFavouriteForRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimFavouriteForRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "VictimDiagnoseHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "VictimDiagnoseHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Victim",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Victim",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserResourceType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserResourceRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserResourceRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserRefreshToken",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserRefreshToken",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "UserDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "UserDepartmentStation",
                newName: "HubChangedByNode");

            // Same quoting rule as in the drop phase: the reserved name User only works because it
            // is quoted, so it must keep this exact casing.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "User",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "User",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "TranslationOverwrites",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "TranslationOverwrites",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "TrainingSimulatorTimer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationNodeLoads",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationMasterEvents",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationMasterClients",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationMasterClients",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationMaster",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationMaster",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationClientMissions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationClientMissions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationClientEvents",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationClientEvents",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SynchronizationClient",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SynchronizationClient",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SymbolDefinitions",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SymbolDefinitions",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Symbol",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Symbol",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Supplier",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Supplier",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "StockItems",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "StockItems",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SpecialEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SpecialEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SiteSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SiteSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationWeather",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationWeather",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationTimer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationTimer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationMessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationMessageSender",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationMessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationMessageReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationMessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationMessageAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationInformation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationInformation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SimulationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SimulationEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "SecurityToken",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "SecurityToken",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "RoleResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "RoleResourceType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "RoleDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "RoleDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Role",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Role",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceView",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceView",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceTelemetryData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceTelemetryData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceStreamUrl",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceStreamUrl",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceStream",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceStream",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceSpecialEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourcesFmsColors",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourcesFmsColors",
                newName: "HubChangedByNode");

            // Like the drops, a rename only updates the catalog, so tables with many rows take no
            // longer than small ones.
            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourcePositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourcePositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceGroupTemplate",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceGroupTemplate",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceGroupNameHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceGroupNameHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceFMSHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceFMSHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceDeviceHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceDeviceHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ResourceDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ResourceDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Resource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Resource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "RequestedMaterials",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "RequestedMaterials",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Report",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Report",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "RadioChannel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "RadioChannel",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PredefinedMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PredefinedMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PredefinedEnforcementContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PlannedMessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PlannedMessageSender",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PlannedMessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PlannedMessageReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PlannedMessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PlannedMessageAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "PlannedMessage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "PlannedMessage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Picture",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Picture",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Personnel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Personnel",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrganogramTemplateMission",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrganogramTemplateMission",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrganogramAreaHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrganogramAreaHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrganogramArea",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrganogramArea",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "OrderedMaterials",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "OrderedMaterials",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MobileDeviceResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MobileDeviceResource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MobileDeviceDepartment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MobileDeviceDepartment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MobileDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MobileDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionShareConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionShareConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceStatusHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceSSRResult",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceSSRResult",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceSSRData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceSSRData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourcePersonnel",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourcePersonnel",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceHistoryV2",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceExternalData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceExternalData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionResource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionPriority",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionPriority",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionEquipmentResource",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionEquipmentResource",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionEnforcementInformation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionEnforcementInformation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionDepartmentData",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionDepartmentData",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MissionChecklistState",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MissionChecklistState",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Mission",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Mission",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageTypeReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageTypeReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageSubType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageSubType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageSender",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageSender",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageRelation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageRelation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageReceiverGroupMember",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageReceiverGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageReceiverGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageReceiver",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageReceiver",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageNumber",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageNumber",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageForTrainingSimulator",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageFavouriteForRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageFavouriteForRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MessageAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MessageAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Message",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Message",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MaterialRequests",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MaterialRequests",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MaterialRequestHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MaterialRequestHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MaterialRequestDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MaterialRequestDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapUserSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapUserSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapPredefinedLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapPredefinedLayer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapMarker",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapMarker",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapLinkedMap",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapLinkedMap",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapLayer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapLayer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapHistoricalVersion",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapHistoricalVersion",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapEventBuffer",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapEventBuffer",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "MapElement",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "MapElement",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Map",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Map",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Logo",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Logo",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LardisConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LardisConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectRescue",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectRescue",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectHazard",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectHazard",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectEquipment",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectContact",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObjectCategory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObjectCategory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "LandmarkObject",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "LandmarkObject",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Filter",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Filter",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ExternalOrderItem",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ExternalOrderItem",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ExternalOrderDocument",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ExternalOrderDocument",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ExternalOrder",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ExternalOrder",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ExtendedProperty",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ExtendedProperty",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "EventDispatches",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "EventDispatches",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "EntityExtendedProperty",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "EntityExtendedProperty",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "EnforcementTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "EnforcementTask",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "EnforcementContact",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "EnforcementContact",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Email",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Email",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DocumentArchiveShare",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DocumentArchiveShare",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DistrictDistance",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DistrictDistance",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "District",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "District",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DepartmentStation",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DepartmentStation",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DepartmentSetting",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DepartmentSetting",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DatabaseEventLog",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DatabaseEventLog",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "DamageMarkerHistory",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "DamageMarkerHistory",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Damage",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Damage",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmTimelineEvent",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmTimelineEvent",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmTask",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmTask",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmShiftScheduleRole",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmShiftSchedule",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmShiftSchedule",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CrmShiftDefinition",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CrmShiftDefinition",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Counties",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Counties",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "CommunicationDevice",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "CommunicationDevice",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ColorEntity",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ColorEntity",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "City",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "City",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "BranemexAgentStatus",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "BranemexAgentStatus",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Checklist",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Checklist",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Blacklist",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Blacklist",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "AwareMappings",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "AwareMappings",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ApplicationState",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ApplicationState",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ApplicationEventLog",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ApplicationEventLog",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "AlarmKeyword",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "AlarmKeyword",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "AlarmDetail",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "AlarmDetail",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "Address",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "Address",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "ActiveDirectoryGroup",
                newName: "HubId");

            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                newName: "HubChangedByNode");

            migrationBuilder.RenameColumn(
                name: "HubSourceNode",
                schema: "public",
                table: "AbbreviationDescription",
                newName: "HubId");

            // Final step. After it, each table listed here has HubId and HubChangedByNode and none
            // of the five newer hub column names.
            migrationBuilder.RenameColumn(
                name: "HubPropagationId",
                schema: "public",
                table: "AbbreviationDescription",
                newName: "HubChangedByNode");
        }
    }
}
