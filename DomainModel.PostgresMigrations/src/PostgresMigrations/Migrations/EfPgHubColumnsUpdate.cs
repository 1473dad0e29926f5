using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DomainModel.PostgresMigrations.Migrations
{
    public partial class EfPgHubColumnsUpdate : Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VideoStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimTriageLocation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimTriageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimParameters",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimObservationHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimInjuryPoint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "VictimDiagnoseHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Victim",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserTypeActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserResourceRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserRefreshToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "UserDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "User",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "TranslationOverwrites",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "TrainingSimulatorTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationSystemAssignments",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationNodeLoads",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationMasterEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationMasterClients",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationMasterClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationMasterClientDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationMaster",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationClientMissions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationClientEvents",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationClientAvailableDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SynchronizationClient",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SymbolDefinitions",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Symbol",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Supplier",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "StockItems",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SiteSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationWeather",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationTimer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SimulationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SentDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "SecurityToken",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "RoleResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "RoleDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "RoleActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Role",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceView",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceTypeDepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceTelemetryData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceStreamUrl",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceStream",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceSpecialEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourcesFmsColors",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourcePositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceGroupTemplateMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceGroupTemplateDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceGroupTemplate",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceGroupNameHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceFMSHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceDeviceHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Resource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "RequestedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Report",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "RadioChannel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PredefinedResourceImportTypeMapping",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PredefinedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PredefinedEnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PlannedMessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PlannedMessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PlannedMessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "PlannedMessage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Picture",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Personnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrganogramTemplateMission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrganogramAreaPredefinedData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrganogramAreaMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrganogramAreaHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrganogramArea",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "OrderedMaterials",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MobileDeviceResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MobileDeviceDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MobileDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceTargetPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceStatusHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceStaticMapPositionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceStaticMapPosition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceSSRResult",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceSSRData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourcePersonnel",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceHistoryV2",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceExternalDataHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceExternalData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResourceAlarmDateHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionPriority",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionEquipmentResource",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionEnforcementInformation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionDepartmentData",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MissionChecklistState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Mission",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageTypeReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageSubType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageSender",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageRelation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageReceiverGroupMember",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageReceiverGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageReceiver",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageNumber",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageForTrainingSimulatorConnection",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageForTrainingSimulator",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageFavouriteForRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MessageAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Message",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MaterialRequests",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MaterialRequestHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MaterialRequestDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapUserSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapPredefinedLayerGroupLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapPredefinedLayerGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapPredefinedLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapMarker",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapLinkedMap",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapLayer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapHistoricalVersion",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapEventBuffer",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "MapElement",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Map",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Logo",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LardisConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectShareConfiguration",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectRescueWard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectRescue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectPreventiveFPDistributor",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectPreventiveFP",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectManagerTaskNoteHint",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectManagerTaskAttachment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectManagerTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectHazardInnerItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectHazard",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectFireDepartmentOtherItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectFireDepartment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectEquipmentHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectEquipment",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectDocumentType",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectContactIncidentPerson",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectContactEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObjectCategory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "LandmarkObject",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Filter",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ExternalOrderItem",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ExternalOrderDocument",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ExternalOrder",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "EventDispatches",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "EntityExtendedProperty",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "EnforcementTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "EnforcementContact",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Email",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ElsMissionTakeOverHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DocumentArchiveShare",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DocumentArchiveProcessingQueue",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DistrictDistance",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "District",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DepartmentStationActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DepartmentStation",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DepartmentSetting",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DatabaseEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "DamageMarkerHistory",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Damage",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmTimelineEvent",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmTask",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmShiftScheduleRole",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmShiftScheduleEntry",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmShiftSchedule",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CrmShiftDefinition",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Counties",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "CommunicationDevice",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ColorEntity",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "City",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Checklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "BranemexAgentStatus",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Blacklist",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "AwareMappings",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ApplicationState",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ApplicationEventLog",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "AlarmKeyword",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "AlarmDetail",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "Address",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ActiveDirectoryUserCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ActiveDirectoryGroupCache",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "ActiveDirectoryGroup",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubChangedByNode",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubId",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubOwnerNode",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "HubShareId",
                schema: "public",
                table: "AbbreviationDescription",
                type: "character varying(255)",
                maxLength: 255,
                nullable: true);
        }

        /// <summary>
        /// Undoes this migration's schema change by removing the four hub-synchronization columns
        /// (HubChangedByNode, HubId, HubOwnerNode, HubShareId) from each of 218 tables in the
        /// "public" schema. That makes 218 × 4 = 872 DropColumn calls in all. EF Core runs this
        /// method when the database is migrated back to an earlier migration. Dropping a column
        /// deletes its values, so after this runs no row keeps a hub id, owner node, share id or
        /// last-changed-by node. Re-running the forward migration cannot restore any of these
        /// values.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Every table gets this same block of four calls in the same column order:
            // HubChangedByNode, HubId, HubOwnerNode, HubShareId. A table that carries the hub
            // columns needs its own four-call block here; without one, rolling back leaves that
            // table's hub columns behind. This column holds the node that last changed the record,
            // so once it is dropped that can no longer be told from the database.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VideoStreamUrl",
                schema: "public");

            // HubId is the record's identity in the hub. Dropping it also drops any index or table
            // constraint PostgreSQL has on this column.
            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VideoStreamUrl",
                schema: "public");

            // HubOwnerNode is the node that owns the shared record. Once it is gone, rows no
            // longer show which linked site they belong to.
            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VideoStreamUrl",
                schema: "public");

            // HubShareId ties the record to its share. This is the last of the four hub columns
            // for VideoStreamUrl, and the next block starts the same four-column set for the next
            // table.
            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VideoStreamUrl",
                schema: "public");

            // Each DROP COLUMN takes an ACCESS EXCLUSIVE lock on its table. PostgreSQL DDL is
            // transactional, and EF Core runs a migration inside a transaction by default, so
            // these locks are held until the whole method commits. By the final block all 218
            // tables are locked against reads and writes. Application queries against any of them
            // wait until the rollback finishes.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTriageLocation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTriageLocation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTriageLocation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTriageLocation",
                schema: "public");

            // If any DropColumn fails, the enclosing transaction rolls back every drop made before
            // it. The database is then left with all hub columns in place, rather than with some
            // tables stripped and others not.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTriageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTriageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTriageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTriageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimParameters",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimParameters",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimParameters",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimParameters",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimObservationHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimObservationHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimObservationHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimObservationHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimInjuryPoint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimInjuryPoint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimInjuryPoint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimInjuryPoint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "VictimDiagnoseHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "VictimDiagnoseHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "VictimDiagnoseHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "VictimDiagnoseHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Victim",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Victim",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Victim",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Victim",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserTypeActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserTypeActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserTypeActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserTypeActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserResourceRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserResourceRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserResourceRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserResourceRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserRefreshToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserRefreshToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserRefreshToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserRefreshToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "UserDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "UserDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "UserDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "UserDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "User",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "User",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "User",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "User",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "TranslationOverwrites",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "TranslationOverwrites",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "TranslationOverwrites",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "TranslationOverwrites",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "TrainingSimulatorTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "TrainingSimulatorTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "TrainingSimulatorTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "TrainingSimulatorTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationSystemAssignments",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationSystemAssignments",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationSystemAssignments",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationSystemAssignments",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationNodeLoads",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationNodeLoads",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationNodeLoads",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationNodeLoads",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClients",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClients",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClients",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClients",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMasterClientDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMasterClientDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMasterClientDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMasterClientDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationMaster",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationMaster",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationMaster",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationMaster",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientMissions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientEvents",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClientAvailableDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClientAvailableDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClientAvailableDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClientAvailableDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SynchronizationClient",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SynchronizationClient",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SynchronizationClient",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SynchronizationClient",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SymbolDefinitions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SymbolDefinitions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SymbolDefinitions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SymbolDefinitions",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Symbol",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Symbol",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Symbol",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Symbol",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Supplier",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Supplier",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Supplier",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Supplier",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "StockItems",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "StockItems",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "StockItems",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "StockItems",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SiteSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SiteSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SiteSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SiteSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationWeather",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationWeather",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationWeather",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationWeather",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationTimer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SimulationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SimulationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SimulationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SimulationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SentDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SentDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SentDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SentDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "SecurityToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "SecurityToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "SecurityToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "SecurityToken",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RoleActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RoleActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RoleActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RoleActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Role",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Role",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Role",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Role",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceView",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceView",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceView",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceView",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceTypeDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceTypeDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceTypeDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceTypeDepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceTelemetryData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceStreamUrl",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceStreamUrl",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceStreamUrl",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceStreamUrl",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceStream",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceStream",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceStream",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceStream",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceSpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceSpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceSpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceSpecialEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourcesFmsColors",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourcesFmsColors",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourcesFmsColors",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourcesFmsColors",
                schema: "public");

            // PostgreSQL marks a dropped column as removed without rewriting the table, so each
            // call is quick even on large tables such as this one. The space the old values took
            // is reclaimed only when the rows are rewritten later.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourcePositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourcePositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourcePositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourcePositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplateMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplateMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplateMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplateMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplateDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplateDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplateDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplateDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupTemplate",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupTemplate",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupTemplate",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupTemplate",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceGroupNameHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceGroupNameHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceGroupNameHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceGroupNameHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceFMSHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceFMSHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceFMSHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceFMSHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceDeviceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceDeviceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceDeviceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceDeviceHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Resource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Resource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Resource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Resource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RequestedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RequestedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RequestedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RequestedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Report",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Report",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Report",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Report",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ReceivedDocumentArchiveSynchronizationEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "RadioChannel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "RadioChannel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "RadioChannel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "RadioChannel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedResourceImportTypeMapping",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedResourceImportTypeMapping",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedResourceImportTypeMapping",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedResourceImportTypeMapping",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PredefinedEnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PredefinedEnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PredefinedEnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PredefinedEnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "PlannedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "PlannedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "PlannedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "PlannedMessage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Picture",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Picture",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Picture",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Picture",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Personnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Personnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Personnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Personnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramTemplateMission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramTemplateMission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramTemplateMission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramTemplateMission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaPredefinedData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaPredefinedData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaPredefinedData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaPredefinedData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramAreaHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramAreaHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramAreaHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramAreaHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrganogramArea",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrganogramArea",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrganogramArea",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrganogramArea",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "OrderedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "OrderedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "OrderedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "OrderedMaterials",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDeviceResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDeviceResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDeviceResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDeviceResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDeviceDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDeviceDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDeviceDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDeviceDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MobileDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MobileDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MobileDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MobileDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceTargetPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceTargetPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceTargetPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceTargetPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStatusHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStatusHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStatusHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStatusHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStaticMapPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStaticMapPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStaticMapPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStaticMapPositionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceStaticMapPosition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceStaticMapPosition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceStaticMapPosition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceStaticMapPosition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceSSRResult",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceSSRResult",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceSSRResult",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceSSRResult",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceSSRData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceSSRData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceSSRData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceSSRData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourcePersonnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourcePersonnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourcePersonnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourcePersonnel",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceHistoryV2",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceHistoryV2",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceHistoryV2",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceHistoryV2",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceExternalDataHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceExternalDataHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceExternalDataHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceExternalDataHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceExternalData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceExternalData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceExternalData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceExternalData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResourceAlarmDateHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResourceAlarmDateHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResourceAlarmDateHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResourceAlarmDateHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionPriority",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionPriority",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionPriority",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionPriority",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEquipmentResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEquipmentResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEquipmentResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEquipmentResource",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionEnforcementInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionEnforcementInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionEnforcementInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionEnforcementInformation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionDepartmentData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionDepartmentData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionDepartmentData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionDepartmentData",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MissionChecklistState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MissionChecklistState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MissionChecklistState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MissionChecklistState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Mission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Mission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Mission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Mission",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageTypeReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageTypeReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageTypeReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageTypeReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageSubType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageSubType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageSubType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageSubType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageSender",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageRelation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageRelation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageRelation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageRelation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiverGroupMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiverGroupMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiverGroupMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiverGroupMember",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiverGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiverGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiverGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiverGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageReceiver",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageNumber",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageNumber",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageNumber",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageNumber",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageForTrainingSimulatorConnection",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageForTrainingSimulatorConnection",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageForTrainingSimulatorConnection",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageForTrainingSimulatorConnection",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageForTrainingSimulator",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageForTrainingSimulator",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageForTrainingSimulator",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageForTrainingSimulator",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageFavouriteForRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MessageAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Message",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Message",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Message",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Message",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequests",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequests",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequests",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequests",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequestHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequestHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequestHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequestHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MaterialRequestDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MaterialRequestDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MaterialRequestDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MaterialRequestDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapUserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapUserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapUserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapUserSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayerGroupLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayerGroupLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayerGroupLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayerGroupLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayerGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayerGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayerGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayerGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapPredefinedLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapPredefinedLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapPredefinedLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapPredefinedLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapMarker",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapMarker",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapMarker",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapMarker",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapLinkedMap",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapLinkedMap",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapLinkedMap",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapLinkedMap",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapLayer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapHistoricalVersion",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapHistoricalVersion",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapHistoricalVersion",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapHistoricalVersion",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapEventBuffer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapEventBuffer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapEventBuffer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapEventBuffer",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "MapElement",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "MapElement",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "MapElement",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "MapElement",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Map",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Map",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Map",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Map",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Logo",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Logo",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Logo",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Logo",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LardisConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LardisConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LardisConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LardisConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectShareConfiguration",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectRescueWard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectRescueWard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectRescueWard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectRescueWard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectRescue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectRescue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectRescue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectRescue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectPreventiveFPDistributor",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectPreventiveFPDistributor",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectPreventiveFPDistributor",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectPreventiveFPDistributor",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectPreventiveFP",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectPreventiveFP",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectPreventiveFP",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectPreventiveFP",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTaskNoteHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTaskNoteHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTaskNoteHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTaskNoteHint",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTaskAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTaskAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTaskAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTaskAttachment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectManagerTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectManagerTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectManagerTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectManagerTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHazardInnerItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHazardInnerItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHazardInnerItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHazardInnerItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectHazard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectHazard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectHazard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectHazard",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectFireDepartmentOtherItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectFireDepartmentOtherItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectFireDepartmentOtherItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectFireDepartmentOtherItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectFireDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectFireDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectFireDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectFireDepartment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectEquipmentHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectEquipmentHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectEquipmentHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectEquipmentHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectEquipment",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectDocumentType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectDocumentType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectDocumentType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectDocumentType",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContactIncidentPerson",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContactIncidentPerson",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContactIncidentPerson",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContactIncidentPerson",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContactEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContactEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContactEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContactEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObjectCategory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObjectCategory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObjectCategory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObjectCategory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "LandmarkObject",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "LandmarkObject",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "LandmarkObject",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "LandmarkObject",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Filter",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Filter",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Filter",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Filter",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrderItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrderItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrderItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrderItem",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrderDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrderDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrderDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrderDocument",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExternalOrder",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExternalOrder",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExternalOrder",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExternalOrder",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EventDispatches",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EventDispatches",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EventDispatches",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EventDispatches",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EntityExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EntityExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EntityExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EntityExtendedProperty",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EnforcementTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EnforcementTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EnforcementTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EnforcementTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "EnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "EnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "EnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "EnforcementContact",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Email",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Email",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Email",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Email",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ElsMissionTakeOverHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ElsMissionTakeOverHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ElsMissionTakeOverHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ElsMissionTakeOverHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DocumentArchiveShare",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DocumentArchiveShare",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DocumentArchiveShare",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DocumentArchiveShare",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DocumentArchiveProcessingQueue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DocumentArchiveProcessingQueue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DocumentArchiveProcessingQueue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DocumentArchiveProcessingQueue",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DistrictDistance",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DistrictDistance",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DistrictDistance",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DistrictDistance",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "District",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "District",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "District",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "District",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentStationActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentStationActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentStationActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentStationActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentStation",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DepartmentSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DepartmentSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DepartmentSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DepartmentSetting",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DatabaseEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DatabaseEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DatabaseEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DatabaseEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "DamageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "DamageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "DamageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "DamageMarkerHistory",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Damage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Damage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Damage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Damage",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmTimelineEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmTimelineEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmTimelineEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmTimelineEvent",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmTask",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftScheduleRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftScheduleRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftScheduleRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftScheduleRole",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftScheduleEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftScheduleEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftScheduleEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftScheduleEntry",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftSchedule",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftSchedule",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftSchedule",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftSchedule",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CrmShiftDefinition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CrmShiftDefinition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CrmShiftDefinition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CrmShiftDefinition",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Counties",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Counties",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Counties",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Counties",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "CommunicationDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "CommunicationDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "CommunicationDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "CommunicationDevice",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ColorEntity",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ColorEntity",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ColorEntity",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ColorEntity",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "City",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "City",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "City",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "City",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "BranemexAgentStatus",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "BranemexAgentStatus",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "BranemexAgentStatus",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "BranemexAgentStatus",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Checklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Checklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Checklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Checklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Blacklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Blacklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Blacklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Blacklist",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AwareMappings",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AwareMappings",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AwareMappings",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AwareMappings",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ApplicationState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ApplicationState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ApplicationState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ApplicationState",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ApplicationEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ApplicationEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ApplicationEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ApplicationEventLog",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AlarmKeyword",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AlarmKeyword",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AlarmKeyword",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AlarmKeyword",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AlarmDetail",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AlarmDetail",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AlarmDetail",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AlarmDetail",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "Address",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "Address",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "Address",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "Address",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryUserCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryUserCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryUserCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryUserCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryGroupCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryGroupCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryGroupCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryGroupCache",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "ActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "ActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "ActiveDirectoryGroup",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "ActiveDirectoryGroup",
                schema: "public");

            // This is the last of the 218 table blocks. The tables run in descending name order
            // from VideoStreamUrl down to this one. Adding a new block at its place in that order
            // keeps a missing table easy to spot when this list is compared with the tables that
            // carry hub columns.
            migrationBuilder.DropColumn(
                name: "HubChangedByNode",
                table: "AbbreviationDescription",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubId",
                table: "AbbreviationDescription",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubOwnerNode",
                table: "AbbreviationDescription",
                schema: "public");

            migrationBuilder.DropColumn(
                name: "HubShareId",
                table: "AbbreviationDescription",
                schema: "public");
        }
    }
}
