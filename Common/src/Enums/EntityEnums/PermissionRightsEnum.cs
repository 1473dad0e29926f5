/*
 * Lists every permission right as one enum. Each member carries a Permission attribute with three
 * parts: a single-bit value, a text name and the PermissionRightsTypeEnum group it belongs to. The
 * bit values restart at 1 << 0 in each group, so a bit only identifies a right together with its
 * group. The member's own integer value is its position in the whole list, not that bit. The
 * summaries on members list the routes each right is tied to. Some members also pass a fourth
 * boolean argument to the attribute, either true or, in one group, an explicit false.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// No member sets an explicit value, so the C# values run from 0 in declaration order across
    /// all regions: Mission_Read is 0, Mission_Unlock is 8 and Els_Read is 9. Inserting, removing
    /// or reordering a member shifts the integer of every member after it. The Permission bit of
    /// each member stays as written in its attribute. Anything that stores or compares these rights
    /// by enum integer sees that shift; anything that goes by the attribute bit and group does not.
    /// </summary>
    public enum PermissionRightsEnum
    {
        #region Mission (1)

        /// <summary>
        /// /mission/lock, /mission/unlock
        /// </summary>
        [Permission(1 << 0, "Mission_Read", PermissionRightsTypeEnum.Mission)]
        Mission_Read,

        /// <summary>
        /// /mission/create, /mission/lock, /mission/unlock
        /// </summary>
        [Permission(1 << 1, "Mission_Write", PermissionRightsTypeEnum.Mission)]
        Mission_Write,

        /// <summary>
        /// /mission/lock, /mission/unlock
        /// </summary>
        [Permission(1 << 2, "Mission_Lock", PermissionRightsTypeEnum.Mission)]
        Mission_Lock,


        /// <summary>
        /// /odata/mission/summaryReport
        /// </summary>
        [Permission(1 << 3, "Mission_Print", PermissionRightsTypeEnum.Mission)]
        Mission_Print,

        /// <summary>
        /// 1 &lt;&lt; 4 is 16, the fifth bit of the Mission group, and as the fifth declared member
        /// its own enum value is 4. Within the Mission group the bits run 1, 2, 4 and so on up to
        /// 256 for Mission_Unlock. That is one power of two per member with none repeated, so each
        /// Mission member maps to a different bit of that group.
        /// </summary>
        [Permission(1 << 4, "Mission_Import", PermissionRightsTypeEnum.Mission)]
        Mission_Import,

        /// <summary>
        /// 1 &lt;&lt; 5 is 32 and the enum value is 5, so here the bit equals 2 raised to the
        /// member's position. That match holds in this group only because the bits are written in
        /// declaration order. The enum does not enforce it, as the MissionTemplates group shows.
        /// This member passes no fourth argument to the attribute, like every member of the Mission
        /// group.
        /// </summary>
        [Permission(1 << 5, "Mission_Export", PermissionRightsTypeEnum.Mission)]
        Mission_Export,

        /// <summary>
        /// /mission/delete
        /// </summary>
        [Permission(1 << 6, "Mission_Delete", PermissionRightsTypeEnum.Mission)]
        Mission_Delete,

        /// <summary>
        /// /mission/share
        /// </summary>
        [Permission(1 << 7, "Mission_Share", PermissionRightsTypeEnum.Mission)]
        Mission_Share,

        /// <summary>
        /// 1 &lt;&lt; 8 is 256, the highest bit of the Mission group, which uses nine bits in all
        /// (1 through 256). The Els group after this member starts at 1 &lt;&lt; 0 again, so
        /// Mission_Read and Els_Read both have the bit value 1. They are told apart only by their
        /// PermissionRightsTypeEnum group argument.
        /// </summary>
        [Permission(1 << 8, "Mission_Unlock", PermissionRightsTypeEnum.Mission)]
        Mission_Unlock,

        #endregion Mission

        #region Els (10)

        /// <summary>
        /// Read ELS Service
        /// /mission/eventLog
        /// /odata/Mission/eventLog
        /// /odata/ResourceEl/eventLog
        /// </summary>
        [Permission(1 << 0, "Els_Read", PermissionRightsTypeEnum.Els)]
        Els_Read,

        /// <summary>
        /// /odata/resourceEl/TakeOver
        /// </summary>
        [Permission(1 << 1, "Els_Takeover", PermissionRightsTypeEnum.Els)]
        Els_Takeover,

        /// <summary>
        /// 1 &lt;&lt; 2 is 4 within the Els group. The enum value is 11: nine Mission members come
        /// before it, then Els_Read at 9 and Els_Takeover at 10. The same bit 4 is also used by
        /// Mission_Lock, TacticalMap_Print and others, so group and bit have to be read together to
        /// tell these rights apart.
        /// </summary>
        [Permission(1 << 2, "Els_Heatmap", PermissionRightsTypeEnum.Els)]
        Els_Heatmap,

        /// <summary>
        /// 1 &lt;&lt; 3 is 8, the last of four Els bits, so the Els group uses the values 1, 2, 4
        /// and 8. Its enum value is 12. Adding an Els right after this line would give the new
        /// member 13 and push MissionTemplates_Use and every later member up by one in the integer
        /// order. Their attribute bits would not change.
        /// </summary>
        [Permission(1 << 3, "Els_Delete", PermissionRightsTypeEnum.Els)]
        Els_Delete,

        #endregion Els

        #region MissionTemplates (11)

        /// <summary>
        /// /odata/Mission/useTemplate
        /// /odata/Mission/useFolderTemplate
        /// </summary>
        [Permission(1 << 0, "MissionTemplates_Use", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Use,

        /// <summary>
        /// /odata/MissionTemplate/fromMission
        /// </summary>
        [Permission(1 << 1, "MissionTemplates_Write", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Write,

        /// <summary>
        /// /odata/MissionTemplateFolder/{folderId}/import
        /// </summary>
        [Permission(1 << 4, "MissionTemplates_Import", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Import,

        /// <summary>
        /// /odata/MissionTemplateFolder/{folderId}/export
        /// /odata/MissionTemplateFolder/{folderId}/{format}
        /// </summary>
        [Permission(1 << 5, "MissionTemplates_Export", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Export,

        /// <summary>
        /// Declared fifth in its group but given 1 &lt;&lt; 2, which is 4. In MissionTemplates the
        /// attribute bits are not in declaration order, since Import and Export above take 1
        /// &lt;&lt; 4 and 1 &lt;&lt; 5. The group still uses each of the bits 1, 2, 4, 8, 16 and 32
        /// exactly once. A new MissionTemplates right therefore needs 1 &lt;&lt; 6 (64) or higher
        /// to avoid reusing a bit. The enum value of this member is 17.
        /// </summary>
        [Permission(1 << 2, "MissionTemplates_Delete", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Delete,

        /// <summary>
        /// 1 &lt;&lt; 3 is 8, filling the last gap between Write at 1 &lt;&lt; 1 and Import at 1
        /// &lt;&lt; 4. Its enum value is 18, and Victims_Read after it is 19. When looking this
        /// right up by bit, use 8 with the MissionTemplates group, not the member's place in its
        /// group. It is sixth, which by position would suggest 32.
        /// </summary>
        [Permission(1 << 3, "MissionTemplates_Share", PermissionRightsTypeEnum.MissionTemplates)]
        MissionTemplates_Share,

        #endregion MissionTemplates

        #region Victims (2)

        /// <summary>
        /// /odata/Victim
        /// /odata/Victim/UsedTriageCards
        /// /v2/mission/{id}/victim/{id}
        /// /v2/mission/{id}/victim
        /// /v2/mission/{id}/victim/createVictims
        /// /v2/mission/{id}/victim/updateVictims
        /// /v2/mission/{id}/victim/deleteVictims
        /// /v2/mission/{id}/victim/USed
        /// </summary>
        [Permission(1 << 0, "Victims_Read", PermissionRightsTypeEnum.Victims)]
        Victims_Read,

        /// <summary>
        /// /odata/Victim
        /// /v2/mission/{id}/victim/{id}
        /// /v2/mission/{id}/victim/createVictims
        /// /v2/mission/{id}/victim/updateVictims
        /// /v2/mission/{id}/victim/deleteVictims
        /// </summary>
        [Permission(1 << 1, "Victims_Write", PermissionRightsTypeEnum.Victims, true)]
        Victims_Write,

        /// <summary>
        /// /odata/Victim/{folderId}/PrintVictimList
        /// </summary>
        [Permission(1 << 2, "Victims_Print", PermissionRightsTypeEnum.Victims)]
        Victims_Print,

        /// <summary>
        /// /odata/Victim
        /// /v2/mission/{id}/victim/deleteVictims
        /// </summary>
        [Permission(1 << 3, "Victims_Delete", PermissionRightsTypeEnum.Victims, true)]
        Victims_Delete,

        /// <summary>
        /// /odata/Victim/{folderId}/import
        /// </summary>
        [Permission(1 << 4, "Victims_Import", PermissionRightsTypeEnum.Victims, true)]
        Victims_Import,

        /// <summary>
        /// /odata/Victim/{folderId}/export
        /// /odata/Victim/{folderId}/{format}
        /// </summary>
        [Permission(1 << 5, "Victims_Export", PermissionRightsTypeEnum.Victims)]
        Victims_Export,

        #endregion Victims

        #region TacticalMap (3)

        /// <summary>
        /// /mission/takeoverMap
        /// /odata/Symbol
        /// /odata/Symbol/SymbolBundle
        /// /odata/MapLayer
        /// /odata/MapLayer/MapLayerFile
        /// /odata/MapLayout
        /// /odata/PredefinedMapLayer
        /// /odata/PredefinedMapLayer/preDefinedFolder
        /// /odata/PredefinedMapLayer/preDefinedFolder/preDefinedFile
        /// /odata/Route
        /// /odata/WindZone
        /// /v2/MapLayer/MissionMapLayerFileImport
        /// </summary>
        [Permission(1 << 0, "TacticalMap_Read", PermissionRightsTypeEnum.TacticalMap)]
        TacticalMap_Read,

        /// <summary>
        /// /mission/createMap
        /// /mission/takeoverMap
        /// /odata/Symbol
        /// /odata/MapLayer
        /// /odata/MapLayout
        /// /odata/PredefinedMapLayer
        /// /odata/Route
        /// /odata/WindZone
        /// /v2/MapLayer/MissionMapLayerFileImport
        /// </summary>
        [Permission(1 << 1, "TacticalMap_Write", PermissionRightsTypeEnum.TacticalMap, true)]
        TacticalMap_Write,

        /// <summary>
        /// /odata/MapLayer/{folderId}/PrintMapLayerOverviewProtocol
        /// /odata/Symbol/GeneratedSymbolOverview
        /// /odata/Symbol/SymbolOverview
        /// /odata/Symbol/{folderId}/PrintSymbol
        /// /odata/WindZone/{folderId}/printWindZone
        /// -> Print
        /// </summary>
        [Permission(1 << 2, "TacticalMap_Print", PermissionRightsTypeEnum.TacticalMap)]
        TacticalMap_Print,

        /// <summary>
        /// /odata/MapLayer
        /// /odata/MapLayout
        /// /odata/PredefinedMapLayer
        /// /odata/Route
        /// /odata/Symbol
        /// /odata/WindZone
        /// -> Write
        /// </summary>
        [Permission(1 << 3, "TacticalMap_Delete", PermissionRightsTypeEnum.TacticalMap, true)]
        TacticalMap_Delete,

        /// <summary>
        /// /odata/MapLayer/{folderId}/import
        /// /odata/MapLayout/LayoutImport
        /// /odata/Route/RouteImport
        /// /odata/Route/RouteMemberAreaImport
        /// /odata/Symbol/{parentSymbolId}/SymbolImport
        /// /odata/WindZone/WindZoneFileImport
        /// /v2/MapLayer/MissionMapLayerFileImport
        /// </summary>
        [Permission(1 << 4, "TacticalMap_Import", PermissionRightsTypeEnum.TacticalMap, true)]
        TacticalMap_Import,

        /// <summary>
        /// /odata/Map/export
        /// /odata/MapLayer/{folderId}/export/
        /// /odata/MapLayer/{folderId}/{format}/
        /// /odata/MapLayout/{folderId}/{layoutId}/exportLayout/
        /// /odata/MapLayout/{folderId}/exportLayouts/
        /// /odata/MapLayout/{folderId}/{format}/
        /// /odata/Route/{folderId}/exportRoute/
        /// /odata/Route/{folderId}/exportRouteMemberArea/
        /// /odata/Route/{folderId}/exportRoutes/
        /// /odata/Route/{folderId}/{format}/
        /// /odata/Symbol/{symbolParentId}/exportSymbol/{format}/
        /// /odata/Symbol/{symbolParentId}/exportSymbol/
        /// /odata/WindZone/{folderId}/export
        /// /odata/WindZone/{folderId}/{format}
        /// /simulator/export
        /// -> Export
        /// </summary>
        [Permission(1 << 5, "TacticalMap_Export", PermissionRightsTypeEnum.TacticalMap)]
        TacticalMap_Export,

        /// <summary>
        /// /mission/takeoverMap
        /// /mission/createMap
        /// /mission/siStateQuery
        /// /map/sendAlarm
        /// /map/sendStagingAreaAlarm
        /// /map/Symbols
        /// /odata/Symbol
        /// /odata/MapLayout
        /// /odata/MapLayout/MapLayoutPartialTacticalMapFile
        /// /odata/MapLayout/MapLayoutTacticalMapFile
        /// /v2/MapLayer/MissionMapLayerFileImport
        /// </summary>
        [Permission(1 << 6, "TacticalMap_MapViewer", PermissionRightsTypeEnum.TacticalMap)]
        TacticalMap_MapViewer,

        /// <summary>
        /// /odata/Mission
        /// /odata/Mission/eventLog
        /// /odata/Mission/getMissionClosed
        /// /odata/Mission/getMissionMonitoring
        /// /odata/Mission/getMissionObserving
        /// /v2/Mission
        /// /v2/Mission/state/{id}
        /// /v2/Mission/{id}/allSessions
        /// </summary>
        [Permission(1 << 7, "TacticalMap_CanTakeOverMap", PermissionRightsTypeEnum.TacticalMap, true)]
        TacticalMap_CanTakeOverMap,

        #endregion TacticalMap

        #region Site (4)

        /// <summary>
        /// "/site" 
        /// </summary>
        [Permission(1 << 0, "Site_Read", PermissionRightsTypeEnum.Site)]
        Site_Read,

        /// <summary>
        /// "/site" 
        /// </summary>
        [Permission(1 << 1, "Site_Write", PermissionRightsTypeEnum.Site)]
        Site_Write,

        #endregion Site

        #region DocumentArchive (5)

        /// <summary>
        /// Enum value 35, bit 1 &lt;&lt; 0 (1) in the DocumentArchive group. All three
        /// DocumentArchive members use the three-argument form of the attribute. None of them sets
        /// the optional boolean that some Victims, TacticalMap and CRM members pass as true.
        /// </summary>
        [Permission(1 << 0, "DocumentArchive_Read", PermissionRightsTypeEnum.DocumentArchive)]
        DocumentArchive_Read,

        /// <summary>
        /// 1 &lt;&lt; 1 is 2, enum value 36. In this group the bits follow declaration order (1, 2,
        /// 4), unlike MissionTemplates, so position and bit agree here.
        /// </summary>
        [Permission(1 << 1, "DocumentArchive_Write", PermissionRightsTypeEnum.DocumentArchive)]
        DocumentArchive_Write,

        /// <summary>
        /// 1 &lt;&lt; 2 is 4, leaving 8 as the next free bit in this group. The enum value is 37.
        /// CRM_Read follows as 38 and starts the CRM group at 1 &lt;&lt; 0 again.
        /// </summary>
        [Permission(1 << 2, "DocumentArchive_Delete", PermissionRightsTypeEnum.DocumentArchive)]
        DocumentArchive_Delete,

        #endregion DocumentArchive

        #region CRM (6)

        /// <summary>
        /// "/odata/CrmMessage"
        /// </summary>
        [Permission(1 << 0, "CRM_Read", PermissionRightsTypeEnum.CRM)]
        CRM_Read,

        /// <summary>
        /// "/odata/CrmMessage" 
        /// </summary>
        [Permission(1 << 1, "CRM_Write", PermissionRightsTypeEnum.CRM, true)]
        CRM_Write,

        /// <summary>
        /// "/odata/CrmMessage/Shift"
        /// </summary>
        [Permission(1 << 2, "CRM_Shift_Read", PermissionRightsTypeEnum.CRM)]
        CRM_Shift_Read,

        /// <summary>
        /// "/odata/CrmMessage/Shift" 
        /// </summary>
        [Permission(1 << 3, "CRM_Shift_Write", PermissionRightsTypeEnum.CRM)]
        CRM_Shift_Write,

        /// <summary>
        /// "/odata/CrmMessage/Timeline"
        /// </summary>
        [Permission(1 << 4, "CRM_Timeline_Read", PermissionRightsTypeEnum.CRM)]
        CRM_Timeline_Read,

        /// <summary>
        /// "/odata/CrmMessage/Timeline" 
        /// </summary>
        [Permission(1 << 5, "CRM_Timeline_Write", PermissionRightsTypeEnum.CRM)]
        CRM_Timeline_Write,

        /// <summary>
        /// "/odata/CrmMessage/Timeline" 
        /// </summary>
        [Permission(1 << 6, "CRM_Timeline_Print", PermissionRightsTypeEnum.CRM)]
        CRM_Timeline_Print,

        #endregion

        #region Messages (7)

        /// <summary>
        /// /odata/CrmMessage/{id}/MessageEnumerationType
        /// /odata/CrmMessage
        /// /odata/CrmMessage/CrmFlowShareCrmOverviewFile
        /// /odata/CrmMessage/CrmOverviewExportNew
        /// /odata/CrmMessage/ExistingMessageRecipients
        /// /odata/CrmMessage/ExistingMessageRecipientsByNameWithCount
        /// /odata/CrmMessage/Location/{crmMessageId}
        /// /odata/CrmMessage/Overview
        /// /odata/CrmMessage/PrintCrmOverview
        /// /odata/CrmMessage/Shift
        /// /odata/CrmMessage/Shift-1
        /// /odata/CrmMessage/Shift-1/{locationId}
        /// /odata/CrmMessage/Shift-1/{locationId}/{crmDateFilterType}/{missionId}
        /// /odata/CrmMessage/Shift-1/{locationId}/{crmDateFilterType}/{missionId}/{unitOrArea}
        /// /odata/CrmMessage/ShiftEmail
        /// /odata/CrmMessage/Timeline
        /// /odata/CrmMessage/Timeline-1/{includeMissionStateChange}
        /// /odata/CrmMessage/Timeline-1/{includeMissionStateChange}/{userId}
        /// /odata/CrmMessage/Timeline/{crmDateFilterType}
        /// /odata/CrmMessage/Timeline/{crmDateFilterType}/{includeMissionStateChange}
        /// /v2/Mission/{id}/location
        /// /v2/Mission/{id}/location/{locationId}]
        /// /v2/Mission/{id}
        /// /v2/Crm/flow/LocationLookUp
        /// /v2/Crm/flow/LocationLookUp/{layoutId}
        /// </summary>
        [Permission(1 << 0, "Messages_Read", PermissionRightsTypeEnum.Messages)]
        Messages_Read,

        /// <summary>
        /// Create Message
        /// /odata/CrmMessage]
        /// /v2/Crm/fax/download/{filename}]
        /// /v2/Crm/fax/image/encoded]
        /// /v2/Crm/fax/image]
        /// /v2/Crm/flow/LocationLookUp]
        /// /v2/Crm/message/receive]
        /// /v2/Crm/message/send]
        /// /v2/Mission/{id}/location/{locationId}]
        /// </summary>
        [Permission(1 << 1, "Messages_Write", PermissionRightsTypeEnum.Messages, true)]
        Messages_Write,

        /// <summary>
        /// /odata/CrmMessage/PrintCrmOverview
        /// </summary>
        [Permission(1 << 2, "Messages_Print", PermissionRightsTypeEnum.Messages)]
        Messages_Print,

        /// <summary>
        /// messages.overview.permission = messageCommandCenter
        /// /odata/CrmMessage/Overview
        /// /odata/CrmMessage/ShiftEmail
        /// /odata/CrmMessage/Timeline
        /// /v2/Mission/{id}/location/{locationId}
        /// </summary>
        [Permission(1 << 3, "Messages_Overview", PermissionRightsTypeEnum.Messages)]
        Messages_Overview,

        /// <summary>
        /// messages.canChangeDiaryMode = diaryMode
        /// /odata/CrmMessage/Timeline
        /// </summary>
        [Permission(1 << 4, "Messages_CanChangeDiaryMode", PermissionRightsTypeEnum.Messages)]
        Messages_CanChangeDiaryMode,

        /// <summary>
        /// mediaMonitoringRead
        /// </summary>
        [Permission(1 << 5, "Messages_IncomingMailMonitoring", PermissionRightsTypeEnum.Messages)]
        Messages_IncomingMailMonitoring,

        /// <summary>
        /// 1 &lt;&lt; 6 is 64, with enum value 51, since Messages_Read is 45 after the 45 members
        /// before it. Incoming, Outgoing, Note and Planned occupy the consecutive bits 64, 128, 256
        /// and 512.
        /// </summary>
        [Permission(1 << 6, "Messages_Incoming", PermissionRightsTypeEnum.Messages)]
        Messages_Incoming,

        /// <summary>
        /// 1 &lt;&lt; 7 is 128. The Messages group runs from 1 &lt;&lt; 0 up to 1 &lt;&lt; 10
        /// (1024) for Messages_CanPauseOverview. With eleven rights it is the widest group in the
        /// enum, and its highest bit still sits far inside a 32-bit int. Enum value 52.
        /// </summary>
        [Permission(1 << 7, "Messages_Outgoing", PermissionRightsTypeEnum.Messages)]
        Messages_Outgoing,

        /// <summary>
        /// 1 &lt;&lt; 8 is 256, the same bit Mission_Unlock uses; the group argument is what
        /// separates them. Enum value 53.
        /// </summary>
        [Permission(1 << 8, "Messages_Note", PermissionRightsTypeEnum.Messages)]
        Messages_Note,

        /// <summary>
        /// 1 &lt;&lt; 9 is 512, the last bit before Messages_CanPauseOverview takes 1024. Enum
        /// value 54. A new Messages right would need 1 &lt;&lt; 11 (2048) to stay distinct within
        /// the group.
        /// </summary>
        [Permission(1 << 9, "Messages_Planned", PermissionRightsTypeEnum.Messages)]
        Messages_Planned,

        /// <summary>
        /// messages.canPauseOverview = crmFeatureCanPauseOverview
        /// </summary>
        [Permission(1 << 10, "Messages_CanPauseOverview", PermissionRightsTypeEnum.Messages)]
        Messages_CanPauseOverview,

        #endregion Messages

        #region Organogram (8)

        /// <summary>
        /// "/odata/Area/{folderId}/jsTreeStructure"
        /// "/odata/Recipient/{folderId}/jsTreeStructure"
        /// "/odata/Recipient/{id}/Landmarks"
        /// "/v2/Crm/adhoc-group/{recipientId}"
        /// </summary>
        [Permission(1 << 0, "Organogram_Read", PermissionRightsTypeEnum.Organogram)]
        Organogram_Read,

        /// <summary>
        /// "/odata/Area/import" 
        /// "/odata/Area/{folderId}/copy"
        /// "/odata/IncomingMailAssignment/CopyMultiple"
        /// "/v2/Crm/adhoc-group/add/{recipientId}"
        /// "/v2/Crm/adhoc-group/remove/{recipientId}"
        /// </summary>
        [Permission(1 << 1, "Organogram_Write", PermissionRightsTypeEnum.Organogram, true)]
        Organogram_Write,

        /// <summary>
        /// "/odata/Area/PrintArea"
        /// </summary>
        [Permission(1 << 2, "Organogram_Print", PermissionRightsTypeEnum.Organogram)]
        Organogram_Print,

        /// <summary>
        /// "/v2/Crm/adhoc-group/clear"
        /// </summary>
        [Permission(1 << 3, "Organogram_Delete", PermissionRightsTypeEnum.Organogram, true)]
        Organogram_Delete,

        /// <summary>
        /// "/odata/Area/{folderId}/subArea"	
        /// "/odata/Area/{id}"
        /// </summary>
        [Permission(1 << 4, "Organogram_AreaOverview", PermissionRightsTypeEnum.Organogram)]
        Organogram_AreaOverview,

        /// <summary>
        /// "/odata/Area/{folderId}/subArea"
        /// </summary>
        [Permission(1 << 5, "Organogram_SubLevels", PermissionRightsTypeEnum.Organogram)]
        Organogram_SubLevels,

        #endregion Organogram

        #region Simulator (12)

        /// <summary>
        /// The region is named Simulator, but the attribute's group is
        /// PermissionRightsTypeEnum.Simulation, and every Simulator member uses that same group. 1
        /// &lt;&lt; 0 is 1, and the enum value is 62. This member passes true as the fourth
        /// argument, as do Write, Delete, Import, WriteOnlyOwnData and Share. Export and Read leave
        /// it out. Simulator_Read has bit 1 &lt;&lt; 5 rather than the lowest bit, so read rights
        /// do not always take bit 1.
        /// </summary>
        [Permission(1 << 0, "Simulator_Run", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_Run,

        /// <summary>
        /// /odata/SimulatorScenario
        /// /ws/simulatorMonitoring
        /// </summary>
        [Permission(1 << 1, "Simulator_Write", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_Write,

        /// <summary>
        /// /odata/SimulatorScenario
        /// </summary>
        [Permission(1 << 2, "Simulator_Delete", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_Delete,

        /// <summary>
        /// /odata/SimulatorScenario
        /// </summary>
        [Permission(1 << 3, "Simulator_Import", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_Import,

        /// <summary>
        /// /odata/SimulatorScenario
        /// </summary>
        [Permission(1 << 4, "Simulator_Export", PermissionRightsTypeEnum.Simulation)]
        Simulator_Export,

        /// <summary>
        /// /odata/SimulatorScenario
        /// /ws/simulatorMonitoring
        /// </summary>
        [Permission(1 << 5, "Simulator_Read", PermissionRightsTypeEnum.Simulation)]
        Simulator_Read,

        /// <summary>
        /// /odata/SimulatorScenario
        /// /ws/simulatorMonitoring
        /// </summary>
        [Permission(1 << 6, "Simulator_WriteOnlyOwnData", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_WriteOnlyOwnData,

        /// <summary>
        /// Administrator only
        /// </summary>
        [Permission(1 << 7, "Simulator_Share", PermissionRightsTypeEnum.Simulation, true)]
        Simulator_Share,

        #endregion Simulator

        #region LandmarkObjectOverview (13)

        /// <summary>
        /// "/odata/Site"
        /// "/odata/Site/LandmarkObjectOverview"
        /// "/odata/Site/LandmarkObjectOverview/{objectId}/OverViewPDF"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectOverview_Read", PermissionRightsTypeEnum.LandmarkObjectOverview)]
        LandmarkObjectOverview_Read,

        /// <summary>
        /// "/odata/LandmarkObject/import"
        /// "/odata/LandmarkObject/{folderId}/copy"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectOverview_Write", PermissionRightsTypeEnum.LandmarkObjectOverview)]
        LandmarkObjectOverview_Write,

        /// <summary>
        /// "/odata/Site/ExportLandmarkObjectProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectOverview_Print", PermissionRightsTypeEnum.LandmarkObjectOverview)]
        LandmarkObjectOverview_Print,

        /// <summary>
        /// "/v2/Site/Export"
        /// "/v2/Site/Import"
        /// </summary>
        [Permission(1 << 3, "LandmarkObjectOverview_Import", PermissionRightsTypeEnum.LandmarkObjectOverview)]
        LandmarkObjectOverview_Import,

        #endregion LandmarkObjectOverview

        #region LandmarkObjectBasicData (14)

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject"
        /// "/odata/mission/{id}/summaryReport"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectBasicData_Read", PermissionRightsTypeEnum.LandmarkObjectBasicData)]
        LandmarkObjectBasicData_Read,

        /// <summary>
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{currentLandmarkObject}/changeFolder/{folderId}"
        /// "/odata/LandmarkObject/import"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectBasicData_Write", PermissionRightsTypeEnum.LandmarkObjectBasicData)]
        LandmarkObjectBasicData_Write,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/LandmarkObjectProtocol"
        /// "/odata/LandmarkObject/PrintLandmarkObject"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectBasicData_Print", PermissionRightsTypeEnum.LandmarkObjectBasicData)]
        LandmarkObjectBasicData_Print,

        /// <summary>
        /// 1 &lt;&lt; 3 is 8, the fourth bit of the LandmarkObjectBasicData group, enum value 77.
        /// No member of any LandmarkObject group passes the fourth attribute argument, so all of
        /// them use the three-argument form.
        /// </summary>
        [Permission(1 << 3, "LandmarkObjectBasicData_Delete", PermissionRightsTypeEnum.LandmarkObjectBasicData)]
        LandmarkObjectBasicData_Delete,

        #endregion LandmarkObjectBasicData

        #region LandmarkObjectContacts (15)

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject/{id}/ContactPersonFile"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectContacts_Read", PermissionRightsTypeEnum.LandmarkObjectContacts)]
        LandmarkObjectContacts_Read,

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{currentLandmarkObject}/changeFolder/{folderId}"
        /// "/odata/LandmarkObject/{id}/ContactPersonFile"
        /// "/odata/LandmarkObject/import"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectContacts_Write", PermissionRightsTypeEnum.LandmarkObjectContacts)]
        LandmarkObjectContacts_Write,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/LandmarkObjectProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectContacts_Print", PermissionRightsTypeEnum.LandmarkObjectContacts)]
        LandmarkObjectContacts_Print,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/ContactPersonFile"
        /// </summary>
        [Permission(1 << 3, "LandmarkObjectContacts_Import", PermissionRightsTypeEnum.LandmarkObjectContacts)]
        LandmarkObjectContacts_Import,

        /// <summary>
        /// 1 &lt;&lt; 4 is 16, enum value 82. Contacts is the only LandmarkObject group with five
        /// bits (1 through 16), because it has an Import right at 8 as well as this Delete right.
        /// </summary>
        [Permission(1 << 4, "LandmarkObjectContacts_Delete", PermissionRightsTypeEnum.LandmarkObjectContacts)]
        LandmarkObjectContacts_Delete,

        #endregion LandmarkObjectContacts

        #region LandmarkObjectFireDepartment (16)

        /// <summary>
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{id}/FireDepartment"
        /// "/odata/LandmarkObjectFireDepartment/{id}/Units"
        /// "/odata/LandmarkObjectFireDepartmentUnit/{folderId}"
        /// "/odata/Site"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectFireDepartment_Read", PermissionRightsTypeEnum.LandmarkObjectFireDepartment)]
        LandmarkObjectFireDepartment_Read,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/FireDepartment"
        /// "/odata/LandmarkObjectFireDepartment/{id}/Units"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectFireDepartment_Write", PermissionRightsTypeEnum.LandmarkObjectFireDepartment)]
        LandmarkObjectFireDepartment_Write,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/FireDepartmentProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectFireDepartment_Print", PermissionRightsTypeEnum.LandmarkObjectFireDepartment)]
        LandmarkObjectFireDepartment_Print,

        #endregion LandmarkObjectFireDepartment

        #region LandmarkObjectPreventiveFp


        /// <summary>
        /// 1 &lt;&lt; 0 is 1, starting the LandmarkObjectPreventiveFp group, enum value 86. Its
        /// bits run 1, 2, 4 across Read, Write and Print, in declaration order.
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectPreventiveFp_Read", PermissionRightsTypeEnum.LandmarkObjectPreventiveFp)]
        LandmarkObjectPreventiveFp_Read,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/PreventiveFp"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectPreventiveFp_Write", PermissionRightsTypeEnum.LandmarkObjectPreventiveFp)]
        LandmarkObjectPreventiveFp_Write,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/PreventiveFpProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectPreventiveFp_Print", PermissionRightsTypeEnum.LandmarkObjectPreventiveFp)]
        LandmarkObjectPreventiveFp_Print,

        #endregion LandmarkObjectPreventiveFp

        #region LandmarkObjectRescue

        /// <summary>
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{id}/Rescue"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectRescue_Read", PermissionRightsTypeEnum.LandmarkObjectRescue)]
        LandmarkObjectRescue_Read,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/Rescue"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectRescue_Write", PermissionRightsTypeEnum.LandmarkObjectRescue)]
        LandmarkObjectRescue_Write,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/RescueProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectRescue_Print", PermissionRightsTypeEnum.LandmarkObjectRescue)]
        LandmarkObjectRescue_Print,

        #endregion LandmarkObjectRescue

        #region LandmarkObjectHazards	

        /// <summary>
        ///  "/odata/LandmarkObject/"	
        ///  "/odata/LandmarkObject/{id}/Hazard"	
        ///  "/v2/LandmarkObject"	
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectHazards_Read", PermissionRightsTypeEnum.LandmarkObjectHazards)]
        LandmarkObjectHazards_Read,

        /// <summary>
        /// "/odata/LandmarkObject/{id}/Hazard"	
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectHazards_Write", PermissionRightsTypeEnum.LandmarkObjectHazards)]
        LandmarkObjectHazards_Write,

        /// <summary>
        ///  "/odata/LandmarkObject/{id}/HazardProtocol"	
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectHazards_Print", PermissionRightsTypeEnum.LandmarkObjectHazards)]
        LandmarkObjectHazards_Print,

        #endregion LandmarkObjectHazards

        #region LandmarkObjectDocuments

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{id}/PlanGroup"
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/planId/{documentId}/planFile/group/{planGroupId}/version/{planVersionId}"
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/planId/{documentId}/planFile/group/{planGroupId}/version/{planVersionId}/{imageType}"
        /// </summary>
        [Permission(1 << 0, "LandmarkObjectDocuments_Read", PermissionRightsTypeEnum.LandmarkObjectDocuments)]
        LandmarkObjectDocuments_Read,

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject"
        /// "/odata/LandmarkObject/{id}/PlanGroup"
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/{planGroupId}/plans"
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/{planGroupId}/planVersion"
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/{planId}/usedPlan"
        /// "/v2/LandmarkObject"
        /// </summary>
        [Permission(1 << 1, "LandmarkObjectDocuments_Write", PermissionRightsTypeEnum.LandmarkObjectDocuments)]
        LandmarkObjectDocuments_Write,

        /// <summary>
        /// "/api/location/related/by/{parentLocationId}/{parentLocationType}"
        /// "/odata/LandmarkObject/{id}/DocumentationProtocol"
        /// </summary>
        [Permission(1 << 2, "LandmarkObjectDocuments_Print", PermissionRightsTypeEnum.LandmarkObjectDocuments)]
        LandmarkObjectDocuments_Print,

        /// <summary>
        /// "/odata/LandmarkObject/{landmarkObjectId}/PlanGroup/{planGroupId}/planVersion/{planVersionId}"
        /// </summary>
        [Permission(1 << 3, "LandmarkObjectDocuments_Delete", PermissionRightsTypeEnum.LandmarkObjectDocuments)]
        LandmarkObjectDocuments_Delete,

        #endregion LandmarkObjectDocuments

        #region OrganogramTemplate    (21)

        /// <summary>
        /// "/api/folder/byTenant/{tenantId}/byFileType/{fileType}"
        /// "/odata/LayoutFolder/templates"
        /// </summary>
        [Permission(1 << 0, "OrganogramTemplate_Use", PermissionRightsTypeEnum.OrganogramTemplate, true)]
        OrganogramTemplate_Use,

        /// <summary>
        /// "/api/folder/byTenant/{tenantId}/byFileType/{fileType}"
        /// </summary>
        [Permission(1 << 1, "OrganogramTemplate_Write", PermissionRightsTypeEnum.OrganogramTemplate, false)]
        OrganogramTemplate_Write,

        /// <summary>
        /// "/api/folder/byTenant/{tenantId}/byFileType/{fileType}"
        /// </summary>
        [Permission(1 << 2, "OrganogramTemplate_Delete", PermissionRightsTypeEnum.OrganogramTemplate, false)]
        OrganogramTemplate_Delete,

        #endregion OrganogramTemplate

        #region Cockpit    (22)

        /// <summary>
        /// "/api/v1/Process/ConfiguredProcess/Cockpit/commandCockpit/get?locationId={locationId}"
        /// </summary>
        [Permission(1 << 0, "Cockpit_Read", PermissionRightsTypeEnum.Cockpit)]
        Cockpit_Read,

        #endregion Cockpit

        #region OverviewFilter    (24)

        /// <summary>
        /// "/api/v1/Process/ConfiguredProcess/filterConfiguration/filterShortDefinitions"
        /// "/api/v1/Process/ConfiguredProcess/filterConfiguration/{filterId}"
        /// </summary>
        [Permission(1 << 0, "OverviewFilter_Read", PermissionRightsTypeEnum.OverviewFilter)]
        OverviewFilter_Read,

        /// <summary>
        /// "/api/v1/Process/ConfiguredProcess/filterConfiguration"
        /// "/api/filter/{filterType}/to/{recipientGroupId}"
        /// </summary>
        [Permission(1 << 1, "OverviewFilter_Write", PermissionRightsTypeEnum.OverviewFilter)]
        OverviewFilter_Write,

        /// <summary>
        /// "/api/v1/Process/ConfiguredProcess/filterConfiguration/{filterId}"
        /// "/api/filter/{filterType}/from/{recipientGroupId}"
        /// </summary>
        [Permission(1 << 2, "OverviewFilter_Delete", PermissionRightsTypeEnum.OverviewFilter)]
        OverviewFilter_Delete,

        #endregion OverviewFilter

        #region Logistics    (26)

        /// <summary>
        /// Gets or sets LogisticsRequestRead rights 
        /// "/odata/LogisticsRequest"
        /// "/odata/LogisticsRequest/{missionId}"
        /// </summary>
        [Permission(1 << 0, "LogisticsRequest_Read", PermissionRightsTypeEnum.LogisticsRequest)]
        Logistics_Read,

        /// <summary>
        /// Gets or sets LogisticsRequestWrite rights
        /// "/odata/LogisticsRequest/{missionId}"
        /// "/v2/Mission/{id}/request/{requestId}]"
        /// "/v2/Mission/{id}/request"
        /// </summary>
        [Permission(1 << 1, "LogisticsRequest_Write", PermissionRightsTypeEnum.LogisticsRequest)]
        Logistics_Write,

        /// <summary>
        /// Gets or sets LogisticDispatchRight rights
        /// "/odata/LogisticsDispatch/{missionId}{missionResourceOrGroupingResourceId}"
        /// "/v2/Mission/{id}/request/{requestId}/group/{groupId}"
        /// </summary>
        [Permission(1 << 2, "LogisticsDispatch_Dispatch", PermissionRightsTypeEnum.LogisticsRequest)]
        Logistics_Dispatch,

        #endregion Logistics

        // 25 stationCockpit

        #region stationCockpit    (25)

        /// <summary>
        /// "/api/v1/Process/ConfiguredProcess/Cockpit/resourceComponentOverview/{folderId}"
        /// </summary>
        [Permission(1 << 0, "stationCockpit_Read", PermissionRightsTypeEnum.StationCockpit)]
        StationCockpit_Read,

        #endregion stationCockpit

        #region checklist (27)

        /// <summary>
        /// "/api/v1/record"
        /// "/api/v1/recordTemplate
        /// "/api/v1/recordTemplateToStageAssignment"
        /// </summary>
        [Permission(1 << 0, "Checklist_Read", PermissionRightsTypeEnum.Checklist, true)]
        Checklist_Read,

        /// <summary>
        /// "/api/v1/record"
        /// "/api/v1/recordTemplate
        /// "/api/v1/recordTemplateToStageAssignment"
        /// </summary>
        [Permission(1 << 1, "Checklist_Write", PermissionRightsTypeEnum.Checklist, true)]
        Checklist_Write,

        /// <summary>
        /// "/api/v1/record"
        /// "/api/v1/recordTemplate
        /// "/api/v1/recordTemplateToStageAssignment"
        /// </summary>
        [Permission(1 << 2, "Checklist_Delete", PermissionRightsTypeEnum.Checklist, true)]
        Checklist_Delete,
        #endregion checklist 
    }
}
