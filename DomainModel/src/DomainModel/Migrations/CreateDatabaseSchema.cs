/*
 * Defines an Entity Framework Core migration that its attributes bind to DataEntitiesContext. The
 * id in its Migration attribute is what EF Core uses to order it among other migrations and to
 * record it in the database's migrations history table. Applying it runs Up, which issues no
 * schema operations, so recording the history entry is its only effect. Reverting it runs Down,
 * which drops the listed tables one after another in the written order. That order is what lets
 * the drops succeed when foreign keys tie the tables together.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace DomainModel.Migrations
{
    [Microsoft.EntityFrameworkCore.Infrastructure.DbContext(typeof(DataEntitiesContext))]
    [Microsoft.EntityFrameworkCore.Migrations.Migration("20210429131443_CreateDatabaseSchema")]
    public partial class CreateDatabaseSchema : Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        /// <summary>
        /// Nothing is added to the migration builder, so migrating up through this migration
        /// changes no tables while EF Core still marks it as applied. A database that reaches this
        /// point must therefore already hold every table Down removes. A plain DropTable fails on a
        /// table that does not exist, so reverting would stop at the first missing one.
        /// </summary>
        protected override void Up(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
        }

        /// <summary>
        /// Runs when the database is moved back to a migration earlier than this one, for example
        /// by updating to target zero. Each DropTable call passes only a table name and no schema,
        /// so every table is dropped from the provider's default schema. The calls become one
        /// script that runs in the order written.
        /// </summary>
        protected override void Down(Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Ordering rule for the whole list: a table can be dropped only once no remaining
            // table holds a foreign key to it. So a new drop goes above the drops of the tables it
            // references and below the drops of any tables that reference it.
            migrationBuilder.DropTable("AbbreviationDescription");
            migrationBuilder.DropTable("AlarmDetail");
            migrationBuilder.DropTable("AlarmKeyword");
            migrationBuilder.DropTable("ApplicationEventLog");
            migrationBuilder.DropTable("ApplicationState");
            migrationBuilder.DropTable("Blacklist");
            migrationBuilder.DropTable("BranemexAgentStatus");
            migrationBuilder.DropTable("ColorEntity");
            migrationBuilder.DropTable("CommunicationDevice");
            migrationBuilder.DropTable("DamageMarkerHistory");
            migrationBuilder.DropTable("DatabaseEventLog");
            migrationBuilder.DropTable("DistrictDistance");
            migrationBuilder.DropTable("ElsMissionTakeOverHistory");
            migrationBuilder.DropTable("Email");
            migrationBuilder.DropTable("EnforcementContact");
            migrationBuilder.DropTable("EnforcementTask");
            migrationBuilder.DropTable("LardisConfiguration");
            migrationBuilder.DropTable("LicenseActivation");
            migrationBuilder.DropTable("Logo");
            migrationBuilder.DropTable("MapElement");
            migrationBuilder.DropTable("MapEvent");
            migrationBuilder.DropTable("MapEventBuffer");
            migrationBuilder.DropTable("MapHistoricalVersion");
            migrationBuilder.DropTable("MapLayer");
            migrationBuilder.DropTable("MapLinkedMap");
            migrationBuilder.DropTable("MapMarkerHistory");
            migrationBuilder.DropTable("MapPredefinedLayerGroupLayer");
            migrationBuilder.DropTable("MessageAttachment");
            migrationBuilder.DropTable("MessageFavouriteForRole");
            migrationBuilder.DropTable("MessageForTrainingSimulatorConnection");
            migrationBuilder.DropTable("MessageHistory");
            migrationBuilder.DropTable("MessageMarkerHistory");
            migrationBuilder.DropTable("MessageNumber");
            migrationBuilder.DropTable("MessageReceiverGroupMember");
            migrationBuilder.DropTable("MessageTypeReceiver");
            migrationBuilder.DropTable("MissionEnforcementInformation");
            migrationBuilder.DropTable("MissionHierachy");
            migrationBuilder.DropTable("MissionHospitalCapacity");
            migrationBuilder.DropTable("MissionResourceExternalDataHistory");
            migrationBuilder.DropTable("MissionResourceHistory");
            migrationBuilder.DropTable("MissionResourceMarkerHistory");
            migrationBuilder.DropTable("MissionResourcePersonnel");
            migrationBuilder.DropTable("MissionResourceStatusHistory");
            migrationBuilder.DropTable("MissionResourceTargetPositionHistory");
            migrationBuilder.DropTable("MissionShareConfiguration");
            migrationBuilder.DropTable("OrganogramAreaMarkerHistory");
            migrationBuilder.DropTable("OrganogramAreaPredefinedData");
            migrationBuilder.DropTable("OrganogramTemplateMission");
            migrationBuilder.DropTable("Picture");
            migrationBuilder.DropTable("PlannedMessageAttachment");
            migrationBuilder.DropTable("PlannedMessageReceiver");
            migrationBuilder.DropTable("PredefinedEnforcementContact");
            migrationBuilder.DropTable("PredefinedMessage");
            migrationBuilder.DropTable("PredefinedResourceImportTypeMapping");
            migrationBuilder.DropTable("ResourceDeviceHistory");
            migrationBuilder.DropTable("ResourceFMSHistory");
            migrationBuilder.DropTable("ResourceGroupNameHint");
            migrationBuilder.DropTable("ResourceGroupTemplateDevice");
            migrationBuilder.DropTable("ResourceGroupTemplateMember");
            migrationBuilder.DropTable("ResourceHistory");
            migrationBuilder.DropTable("ResourcePositionHistory");
            migrationBuilder.DropTable("ResourceSpecialEquipment");
            migrationBuilder.DropTable("SecurityToken");
            migrationBuilder.DropTable("Setting");
            migrationBuilder.DropTable("SiteSetting");
            migrationBuilder.DropTable("SyncDeletedEntity");
            migrationBuilder.DropTable("SyncDeletedRoleForUser");
            migrationBuilder.DropTable("SyncDeletedUserMission");
            migrationBuilder.DropTable("SyncSourceDepartmentStation");
            migrationBuilder.DropTable("SyncSourceMission");
            migrationBuilder.DropTable("TelematicsDeviceStatus");
            migrationBuilder.DropTable("TrainingSimulatorTimer");
            migrationBuilder.DropTable("UserDepartmentStation");
            migrationBuilder.DropTable("UserRefreshToken");
            migrationBuilder.DropTable("UserRole");
            migrationBuilder.DropTable("UserSetting");
            migrationBuilder.DropTable("VictimAssignedUserHistory");
            migrationBuilder.DropTable("VictimDiagnoseHint");
            migrationBuilder.DropTable("VictimInjuryPoint");
            migrationBuilder.DropTable("VictimMarkerHistory");
            migrationBuilder.DropTable("VictimObservationHint");
            migrationBuilder.DropTable("VictimTriageHistory");
            // Damage, Map, Message and many of the names from here on appear as name prefixes of
            // tables dropped above, such as Map for MapLayer and Message for MessageHistory.
            // Dropping them only now keeps them after those tables.
            migrationBuilder.DropTable("Damage");
            migrationBuilder.DropTable("Map");
            migrationBuilder.DropTable("MapMarker");
            migrationBuilder.DropTable("MapPredefinedLayerGroup");
            migrationBuilder.DropTable("MapPredefinedLayer");
            migrationBuilder.DropTable("MessageForTrainingSimulator");
            migrationBuilder.DropTable("MessageReceiverGroup");
            migrationBuilder.DropTable("MissionResourceExternalData");
            migrationBuilder.DropTable("Personnel");
            migrationBuilder.DropTable("PlannedMessage");
            migrationBuilder.DropTable("ResourceDevice");
            migrationBuilder.DropTable("SpecialEquipment");
            migrationBuilder.DropTable("Victim");
            migrationBuilder.DropTable("Message");
            migrationBuilder.DropTable("PlannedMessageSender");
            migrationBuilder.DropTable("Building");
            migrationBuilder.DropTable("VictimTriageLocation");
            migrationBuilder.DropTable("CrmTask");
            migrationBuilder.DropTable("MessageSubType");
            migrationBuilder.DropTable("MessageReceiver");
            migrationBuilder.DropTable("MessageSender");
            migrationBuilder.DropTable("MessageType");
            // MissionResource follows MissionResourceHistory, MissionResourcePersonnel and the
            // other MissionResource tables dropped above. Moving it higher fails if any of them
            // still references it.
            migrationBuilder.DropTable("MissionResource");
            migrationBuilder.DropTable("Role");
            migrationBuilder.DropTable("OrganogramArea");
            migrationBuilder.DropTable("ResourceGroupTemplate");
            // Resource and Mission come late because many earlier names start with them, for
            // example ResourceHistory and MissionResource. Moving either one higher can break the
            // drop if those tables still reference it.
            migrationBuilder.DropTable("Resource");
            migrationBuilder.DropTable("Mission");
            migrationBuilder.DropTable("RadioChannel");
            migrationBuilder.DropTable("ResourceType");
            migrationBuilder.DropTable("DepartmentStation");
            migrationBuilder.DropTable("User");
            migrationBuilder.DropTable("District");
            migrationBuilder.DropTable("MissionPriority");
            migrationBuilder.DropTable("Symbol");
            migrationBuilder.DropTable("SyncSource");
            // Site is last, so every other table, including SiteSetting above, is gone before it.
            // Keep it at the end if other tables reference it.
            migrationBuilder.DropTable("Site");
        }
    }
}
