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
