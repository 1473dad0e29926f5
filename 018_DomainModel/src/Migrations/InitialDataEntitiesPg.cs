using Microsoft.EntityFrameworkCore.Migrations;


#nullable disable



namespace DomainModel.Migrations
{
    /// <inheritdoc />
    [global::Microsoft.EntityFrameworkCore.Migrations.MigrationAttribute("20250827143352_InitialDataEntitiesPg")]
    [global::Microsoft.EntityFrameworkCore.Infrastructure.DbContextAttribute(typeof(global::DomainModel.DataEntitiesContext))]
    public partial class InitialDataEntitiesPg : global::Microsoft.EntityFrameworkCore.Migrations.Migration
    {
        protected override void Up(MigrationBuilder migrationBuilder)
        {
        }


        /// <inheritdoc />
        protected override void Down(global::Microsoft.EntityFrameworkCore.Migrations.MigrationBuilder migrationBuilder)
        {
            // Down undoes the whole first schema, so rolling back to it leaves the database
            // without any of these tables. The drops run top to bottom in one fixed order. A table
            // may only be dropped once every table holding a foreign key to it is already gone.
            // PostgreSQL rejects a plain DROP TABLE while another table still references it, and
            // the migration then fails at that statement.
            migrationBuilder.DropTable(
                name: "AbbreviationDescription");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryGroupCache");

            migrationBuilder.DropTable(
                name: "ActiveDirectoryUserCache");

            migrationBuilder.DropTable(
                name: "Address");

            migrationBuilder.DropTable(
                name: "AlarmDetail");

            migrationBuilder.DropTable(
                name: "AlarmKeyword");

            migrationBuilder.DropTable(
                name: "ApplicationEventLog");

            migrationBuilder.DropTable(
                name: "ApplicationState");

            migrationBuilder.DropTable(
                name: "AppSettings");

            migrationBuilder.DropTable(
                name: "Blacklist");

            migrationBuilder.DropTable(
                name: "BranemexAgentStatus");

            migrationBuilder.DropTable(
                name: "BraneMexLiveApiUser");

            migrationBuilder.DropTable(
                name: "ColorEntity");

            migrationBuilder.DropTable(
                name: "CommunicationDevice");

            migrationBuilder.DropTable(
                name: "CrmShiftScheduleEntry");

            migrationBuilder.DropTable(
                name: "CrmShiftScheduleRole");

            migrationBuilder.DropTable(
                name: "DamageMarkerHistory");

            migrationBuilder.DropTable(
                name: "DatabaseEventLog");

            migrationBuilder.DropTable(
                name: "DepartmentSetting");

            migrationBuilder.DropTable(
                name: "DepartmentStationActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "DistrictDistance");

            migrationBuilder.DropTable(
                name: "DocumentArchiveProcessingQueue");

            migrationBuilder.DropTable(
                name: "DocumentArchiveShare");

            migrationBuilder.DropTable(
                name: "DaltarixLayerSettings");

            migrationBuilder.DropTable(
                name: "ElsMissionTakeOverHistory");

            migrationBuilder.DropTable(
                name: "Email");

            migrationBuilder.DropTable(
                name: "EnforcementContact");

            migrationBuilder.DropTable(
                name: "EnforcementTask");

            migrationBuilder.DropTable(
                name: "EntityExtendedProperty");

            // Table names are passed exactly as they appear in the model, mixed case included. The
            // provider quotes them, so a name here must match the created table's case exactly, or
            // the drop looks for a table that does not exist.
            migrationBuilder.DropTable(
                name: "EwsTokenCacheEntities");

            migrationBuilder.DropTable(
                name: "Filter");

            migrationBuilder.DropTable(
                name: "InputForms");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContactEntry");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContactIncidentPerson");

            migrationBuilder.DropTable(
                name: "LandmarkObjectDocument");

            migrationBuilder.DropTable(
                name: "LandmarkObjectEquipmentHistory");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartmentOtherItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazardInnerItem");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHistory");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskAttachment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTaskNoteHint");

            migrationBuilder.DropTable(
                name: "LandmarkObjectPreventiveFPDistributor");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescueWard");

            migrationBuilder.DropTable(
                name: "LandmarkObjectShareConfiguration");

            migrationBuilder.DropTable(
                name: "LardisConfiguration");

            migrationBuilder.DropTable(
                name: "LicenseActivation");

            migrationBuilder.DropTable(
                name: "Logo");

            // The plural names (MANVs, SymbolDefinitions, EwsTokenCacheEntities, Counties) are
            // real table names as created. They must not be changed to match the singular pattern,
            // or the drop targets a missing table.
            migrationBuilder.DropTable(
                name: "MANVs");

            migrationBuilder.DropTable(
                name: "MapElement");

            migrationBuilder.DropTable(
                name: "MapEvent");

            migrationBuilder.DropTable(
                name: "MapEventBuffer");

            migrationBuilder.DropTable(
                name: "MapHistoricalVersion");

            migrationBuilder.DropTable(
                name: "MapLayer");

            migrationBuilder.DropTable(
                name: "MapLinkedMap");

            migrationBuilder.DropTable(
                name: "MapMarkerHistory");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayerGroupLayer");

            migrationBuilder.DropTable(
                name: "MapSetting");

            migrationBuilder.DropTable(
                name: "MapStreamLayerFeatures");

            migrationBuilder.DropTable(
                name: "MapUserSetting");

            migrationBuilder.DropTable(
                name: "MessageAttachment");

            migrationBuilder.DropTable(
                name: "MessageFavouriteForRole");

            migrationBuilder.DropTable(
                name: "MessageForTrainingSimulatorConnection");

            migrationBuilder.DropTable(
                name: "MessageHistory");

            migrationBuilder.DropTable(
                name: "MessageMarkerHistory");

            migrationBuilder.DropTable(
                name: "MessageNumber");

            migrationBuilder.DropTable(
                name: "MessageReceiverGroupMember");

            migrationBuilder.DropTable(
                name: "MessageRelation");

            migrationBuilder.DropTable(
                name: "MessageTypeReceiver");

            migrationBuilder.DropTable(
                name: "MissionChecklistState");

            migrationBuilder.DropTable(
                name: "MissionDepartmentData");

            migrationBuilder.DropTable(
                name: "MissionEnforcementInformation");

            migrationBuilder.DropTable(
                name: "MissionEquipmentResource");

            migrationBuilder.DropTable(
                name: "MissionHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceAlarmDateHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceDevice");

            migrationBuilder.DropTable(
                name: "MissionResourceExternalDataHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceHistoryV2");

            migrationBuilder.DropTable(
                name: "MissionResourceMarkerHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRResult");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPosition");

            migrationBuilder.DropTable(
                name: "MissionResourceStaticMapPositionHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceStatusHistory");

            migrationBuilder.DropTable(
                name: "MissionResourceTargetPositionHistory");

            migrationBuilder.DropTable(
                name: "MissionShareConfiguration");

            migrationBuilder.DropTable(
                name: "MobileDeviceDepartment");

            migrationBuilder.DropTable(
                name: "MobileDeviceResource");

            migrationBuilder.DropTable(
                name: "OrganogramAreaHistory");

            migrationBuilder.DropTable(
                name: "OrganogramAreaMarkerHistory");

            migrationBuilder.DropTable(
                name: "OrganogramAreaPredefinedData");

            migrationBuilder.DropTable(
                name: "OrganogramTemplateMission");

            migrationBuilder.DropTable(
                name: "Picture");

            migrationBuilder.DropTable(
                name: "PlannedMessageAttachment");

            migrationBuilder.DropTable(
                name: "PlannedMessageReceiver");

            migrationBuilder.DropTable(
                name: "PredefinedEnforcementContact");

            migrationBuilder.DropTable(
                name: "PredefinedMessage");

            migrationBuilder.DropTable(
                name: "PredefinedResourceImportTypeMapping");

            migrationBuilder.DropTable(
                name: "ReceivedDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropTable(
                name: "Report");

            migrationBuilder.DropTable(
                name: "ResourceDeviceHistory");

            migrationBuilder.DropTable(
                name: "ResourceFMSHistory");

            migrationBuilder.DropTable(
                name: "ResourceGroupNameHint");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplateDevice");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplateMember");

            migrationBuilder.DropTable(
                name: "ResourceHistory");

            migrationBuilder.DropTable(
                name: "ResourcePositionHistory");

            migrationBuilder.DropTable(
                name: "ResourceSpecialEquipment");

            migrationBuilder.DropTable(
                name: "ResourceStreamUrl");

            migrationBuilder.DropTable(
                name: "ResourceTelemetryData");

            migrationBuilder.DropTable(
                name: "ResourceView");

            migrationBuilder.DropTable(
                name: "RoleActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "RoleDepartmentStation");

            migrationBuilder.DropTable(
                name: "RoleResourceType");

            migrationBuilder.DropTable(
                name: "SecurityToken");

            migrationBuilder.DropTable(
                name: "SentDocumentArchiveSynchronizationEvent");

            migrationBuilder.DropTable(
                name: "SimulationInformation");

            migrationBuilder.DropTable(
                name: "SimulationMessageAttachment");

            migrationBuilder.DropTable(
                name: "SimulationTimer");

            migrationBuilder.DropTable(
                name: "SimulationWeather");

            migrationBuilder.DropTable(
                name: "SiteSetting");

            migrationBuilder.DropTable(
                name: "SymbolDefinitions");

            migrationBuilder.DropTable(
                name: "SynchronizationClient");

            migrationBuilder.DropTable(
                name: "SynchronizationClientAvailableDepartmentStation");

            migrationBuilder.DropTable(
                name: "SynchronizationClientEvents");

            migrationBuilder.DropTable(
                name: "SynchronizationClientMissions");

            migrationBuilder.DropTable(
                name: "SynchronizationConfiguration");

            migrationBuilder.DropTable(
                name: "SynchronizationMaster");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClientDepartmentStation");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClientMissions");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterEvents");

            migrationBuilder.DropTable(
                name: "TelematicsDeviceStatus");

            migrationBuilder.DropTable(
                name: "TrainingSimulatorTimer");

            migrationBuilder.DropTable(
                name: "TranslationOverwrites");

            migrationBuilder.DropTable(
                name: "UserDepartmentStation");

            migrationBuilder.DropTable(
                name: "UserRefreshToken");

            migrationBuilder.DropTable(
                name: "UserResourceRole");

            migrationBuilder.DropTable(
                name: "UserResourceType");

            migrationBuilder.DropTable(
                name: "UserRole");

            migrationBuilder.DropTable(
                name: "UserSetting");

            migrationBuilder.DropTable(
                name: "UserTypeActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "VictimDiagnoseHint");

            migrationBuilder.DropTable(
                name: "VictimFavouriteForRole");

            migrationBuilder.DropTable(
                name: "VictimHistory");

            migrationBuilder.DropTable(
                name: "VictimInjuryPoint");

            migrationBuilder.DropTable(
                name: "VictimMarkerHistory");

            migrationBuilder.DropTable(
                name: "VictimObservationHint");

            migrationBuilder.DropTable(
                name: "VictimTelemetryData");

            migrationBuilder.DropTable(
                name: "VictimTriageHistory");

            // From here the order matters. Each table below is dropped only after the tables above
            // that point at it. For example, VictimHistory, VictimInjuryPoint and
            // VictimTriageHistory all go above Victim. Moving any drop upward past one of its
            // dependents breaks the rollback.
            migrationBuilder.DropTable(
                name: "City");

            migrationBuilder.DropTable(
                name: "CrmShiftDefinition");

            migrationBuilder.DropTable(
                name: "Damage");

            migrationBuilder.DropTable(
                name: "ExtendedProperty");

            // MissionResourcePersonnel sits between the leaf block and the landmark object
            // parents. It must stay above Personnel and MissionResource, which are dropped further
            // down.
            migrationBuilder.DropTable(
                name: "MissionResourcePersonnel");

            migrationBuilder.DropTable(
                name: "LandmarkObjectContact");

            migrationBuilder.DropTable(
                name: "LandmarkObjectDocumentType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectEquipment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectFireDepartment");

            migrationBuilder.DropTable(
                name: "LandmarkObjectHazard");

            migrationBuilder.DropTable(
                name: "LandmarkObjectManagerTask");

            migrationBuilder.DropTable(
                name: "LandmarkObjectPreventiveFP");

            migrationBuilder.DropTable(
                name: "LandmarkObjectRescue");

            // MapMarker and the predefined layer tables go before Map. The marker, layer and
            // history tables in the first block must already be gone when these run.
            migrationBuilder.DropTable(
                name: "MapMarker");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayerGroup");

            migrationBuilder.DropTable(
                name: "MapPredefinedLayer");

            migrationBuilder.DropTable(
                name: "MessageForTrainingSimulator");

            migrationBuilder.DropTable(
                name: "MessageReceiverGroup");

            migrationBuilder.DropTable(
                name: "Checklist");

            migrationBuilder.DropTable(
                name: "MissionEquipment");

            migrationBuilder.DropTable(
                name: "MissionResourceExternalData");

            migrationBuilder.DropTable(
                name: "MissionResourceSSRData");

            // Map is dropped only after every Map* child above, such as MapElement, MapLayer,
            // MapLinkedMap and MapMarker.
            migrationBuilder.DropTable(
                name: "Map");

            migrationBuilder.DropTable(
                name: "MobileDevice");

            migrationBuilder.DropTable(
                name: "PlannedMessage");

            migrationBuilder.DropTable(
                name: "ResourceDevice");

            migrationBuilder.DropTable(
                name: "ResourceStream");

            migrationBuilder.DropTable(
                name: "VideoStreamUrl");

            migrationBuilder.DropTable(
                name: "SimulationMessage");

            migrationBuilder.DropTable(
                name: "SynchronizationMasterClients");

            // ActiveDirectoryGroup follows the RoleActiveDirectoryGroup,
            // UserTypeActiveDirectoryGroup and DepartmentStationActiveDirectoryGroup link tables
            // dropped earlier.
            migrationBuilder.DropTable(
                name: "ActiveDirectoryGroup");

            migrationBuilder.DropTable(
                name: "Victim");

            migrationBuilder.DropTable(
                name: "CrmShiftSchedule");

            migrationBuilder.DropTable(
                name: "Personnel");

            migrationBuilder.DropTable(
                name: "SpecialEquipment");

            migrationBuilder.DropTable(
                name: "PlannedMessageSender");

            // Message is dropped after its attachment, history, relation and marker tables. Its
            // own parents, MessageReceiver, MessageSender, MessageSubType and MessageType, follow
            // below in that order. MessageType therefore comes after MessageSubType.
            migrationBuilder.DropTable(
                name: "Message");

            migrationBuilder.DropTable(
                name: "SimulationEvent");

            migrationBuilder.DropTable(
                name: "SimulationMessageReceiver");

            migrationBuilder.DropTable(
                name: "SimulationMessageSender");

            // LandmarkObject goes only after all LandmarkObject* detail tables above. It must also
            // stay above LandmarkObjectType and LandmarkObjectCategory, which come later.
            migrationBuilder.DropTable(
                name: "LandmarkObject");

            migrationBuilder.DropTable(
                name: "VictimParameters");

            migrationBuilder.DropTable(
                name: "VictimTriageLocation");

            migrationBuilder.DropTable(
                name: "CrmTask");

            migrationBuilder.DropTable(
                name: "MessageReceiver");

            migrationBuilder.DropTable(
                name: "MessageSender");

            migrationBuilder.DropTable(
                name: "MessageSubType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectType");

            migrationBuilder.DropTable(
                name: "CrmTimelineEvent");

            // MissionResource stays above Resource and Mission. Its history, device and position
            // tables were all dropped earlier.
            migrationBuilder.DropTable(
                name: "MissionResource");

            migrationBuilder.DropTable(
                name: "MessageType");

            migrationBuilder.DropTable(
                name: "LandmarkObjectCategory");

            migrationBuilder.DropTable(
                name: "OrganogramArea");

            migrationBuilder.DropTable(
                name: "ResourceGroupTemplate");

            // Resource, Role and Mission sit near the bottom because many link and history tables
            // refer to them. Any new table referencing one of these must be dropped above this
            // point.
            migrationBuilder.DropTable(
                name: "Resource");

            migrationBuilder.DropTable(
                name: "Role");

            migrationBuilder.DropTable(
                name: "Mission");

            migrationBuilder.DropTable(
                name: "RadioChannel");

            migrationBuilder.DropTable(
                name: "ResourceType");

            // DepartmentStation, District, User, Symbol, Counties and Site are the most widely
            // referenced tables, so they come last. Site is dropped at the very end, after
            // everything that could still depend on it.
            migrationBuilder.DropTable(
                name: "DepartmentStation");

            migrationBuilder.DropTable(
                name: "District");

            migrationBuilder.DropTable(
                name: "MissionPriority");

            migrationBuilder.DropTable(
                name: "User");

            migrationBuilder.DropTable(
                name: "Symbol");

            migrationBuilder.DropTable(
                name: "Counties");

            migrationBuilder.DropTable(
                name: "Site");
        }
    }
}
