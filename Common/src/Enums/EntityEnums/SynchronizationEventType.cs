/*
 * Assigns numeric codes to synchronization event kinds: synchronization control, user sessions,
 * missions and their sub-entities, master-data records, maps, the training simulator, system
 * signals and CRM scheduling. Members are grouped by name prefix, and each group mostly occupies
 * its own numeric block, for example 30 to 40 and 301 to 315 for missions, 131 to 199 and 1100
 * onward for master data, and 8600 to 8607 for the simulator. The blocks are not declared in
 * ascending order, so the written order of members differs from their numeric order.
 */
namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Nearly every member has an explicit number, so moving declarations around leaves their
	/// values unchanged. Before adding a member, search the whole list for its number, because
	/// neighbouring lines do not show which numbers are already taken.
	/// </summary>
	public enum SynchronizationEventType
	{
		/// <summary>
		/// Codes 10 to 15 form the synchronization-control block. Each Begin member is followed by
		/// its End member one number higher: 10 and 11 for the mission phase, 12 and 13 for the
		/// global phase.
		/// </summary>
		Synchronization_BeginInitialMissionSynchronization = 10,
		Synchronization_EndInitialMissionSynchronization = 11,
		Synchronization_BeginInitialGlobalSynchronization = 12,
		Synchronization_EndInitialGlobalSynchronization = 13,
		Synchronization_SetMissionAccess = 14,
		Synchronization_UpdateLastSyncEvents = 15,
		/// <summary>
		/// Session events occupy 20 to 28 without gaps.
		/// </summary>
		Session_UserSession_Update = 20,
		Session_UserOpenRolesAndMissions_Update = 21,
		Session_UserSession_Changed = 22,
		Session_UserRoleReadiness_Changed = 23,
		Session_UserRolePermission_Changed = 24,
		Session_MapSession_Changed = 25,
		Session_MapOvertakingService = 26,
		Session_MapStreamingService = 27,
		Session_TestConnection = 28,
		/// <summary>
		/// Mission events use two separate blocks, 30 to 40 here and 301 to 315 below. The numbers
		/// 41 to 45 belong to the User members.
		/// </summary>
		Mission_Create = 30,
		Mission_Delete = 31,
		Mission_UpdateGlobalNumber = 32,
		Mission_Edit = 33,
		Mission_Lock = 34,
		Mission_Unlock = 35,
		Mission_Els_Takeover = 36,
		Mission_Department_Update = 37,
		Mission_Update_Sharing_Settings = 38,
		Mission_Update_Main_Department = 39,
		Mission_API_Edit = 40,
		
		/// <summary>
		/// The second mission block runs 301 through 315 with no unassigned numbers.
		/// </summary>
		Mission_Multiple_Create = 301,
        Mission_Intial_Create = 302,
		Mission_Multiple_PermanentlyDelete = 303,
		Mission_SetCrisisAlarm=304,
		Mission_RevokeCrisisAlarm = 305,
        Mission_SetBriefingAlarm = 306,
        Mission_RevokeBriefingAlarm = 307,
        Mission_SetPressConferenceAlarm = 308,
        Mission_RevokePressConferenceAlarm = 309,
		Mission_Intial_ShareSettings = 310,
		Mission_DisableSynchronizationForClient = 311,
		Mission_UnDelete = 312,
		Mission_PermanentlyDelete = 313,
		MissionEnterToElsOperation = 314,
		MissionEquipmentInitialRange = 315,

		/// <summary>
		/// User_Create and User_Edit are numbered explicitly, but the three members after them take
		/// their values from position, giving 43, 44 and 45. Inserting a line between them, or
		/// changing 42, shifts those three codes.
		/// </summary>
		User_Create = 41,
		User_Edit = 42,
		User_DeleteMany,
		User_RestoreMany,
		User_UpdateState,

		/// <summary>
		/// Organogram events use 51 to 60 and continue at 1500 to 1502 for substaging, sorting and
		/// adding a sector leader.
		/// </summary>
		Mission_Organogram_Create = 51,
		Mission_Organogram_Delete = 52,
		Mission_Organogram_Edit = 53,
		Mission_Organogram_Subsector = 54,
		Mission_Organogram_Merge = 55,
		//save the leader for the sector
		Mission_Organogram_AssignAreaLeader = 56,
		//remove the leader for the sector
		Mission_Organogram_UnassignAreaLeader = 57,
		Mission_Organogram_AssignResource = 58,
		Mission_Organogram_UnassignResource = 59,
		Mission_Organogram_UpdateDescription = 60,
		/// <summary>
		/// The values 1500, 1501 and 1502 are also given to ResourceView_Create, ResourceView_Edit
		/// and ResourceView_DeleteMany. Members with equal numbers are the same value at run time,
		/// so converting 1500 back to a name can yield either member, and one switch cannot hold
		/// both names as separate cases.
		/// </summary>
		Mission_Organogram_Substaging = 1500,
		Mission_Organogram_Sort = 1501,

		Mission_Organogram_AddLeaderSector = 1502,


		/// <summary>
		/// Damage, checklist and special-equipment events for a mission fill 61 to 69; 64 is not
		/// assigned to any member.
		/// </summary>
		Mission_Damage_Create = 61,
		Mission_Damage_Edit = 62,
		Mission_Damage_Delete = 63,

		Mission_CheckList_Create = 65,
		Mission_CheckList_Edit = 66,

		Mission_SpecialEquipment_Add = 67,
		Mission_SpecialEquipment_Edit = 68,
		Mission_SpecialEquipment_Delete = 69,


		/// <summary>
		/// Mission message events use 101 to 128. The initial add (128) and the mass-edit codes
		/// (1520 to 1523) are written next to the plain add rather than in numeric order, and video
		/// documentation takes 1513.
		/// </summary>
		Mission_Message_Add = 101,
		Mission_Message_Initial_Add = 128,
		MassEditFlagCreatedMessage = 1520,
		MassEditFlagSentMessage = 1521,
		MassEditPriorityCreatedMessage = 1522,
		MassEditPrioritySentMessage = 1523,
		Mission_Message_AssignGlobalNumber = 102,
		Mission_Message_Viewed = 103,
		Mission_Message_UpdateNewsMessageFlag = 104,
		Mission_Message_UpdateSituationReportFlag = 105,
		Mission_Message_UpdatePressReleaseFlag = 106,
		Mission_Message_UpdateFavouriteMessageFlag = 107,
		Mission_Message_UpdateLocation = 108,
		Mission_Message_Delete = 109,
		Mission_Message_MarkAsNoted = 110,
		Mission_Message_ChangeProcessingStatus = 111,
		Mission_Message_Forward = 112,
		Mission_Message_SendPlanned = 113,
		Mission_Message_DeletePlanned = 114,
		Mission_Message_AddCrmTask = 115,
		Mission_Message_UpdateCrmTask = 116,
		Mission_Message_SetCrmTaskOrder = 117,
		Mission_Message_SendStructureChangeMessage = 118,
		Mission_Message_SendDispatchNote = 119,
		Mission_Message_UpdateMessageMarker = 120,
		Mission_Message_DeleteMessageMarker = 121,
		Mission_Message_SendVictimReport = 122,
		Mission_Message_SendMapNote = 123,
		Mission_Message_AddAttachment = 124,
		Mission_Message_UpdateMessageStatusAsSent = 125,
		Mission_Message_SendTelemetryMessage = 126,
		Mission_Message_Api_Add = 127,
		Mission_Message_SendVideoDokumentation = 1513,

		/// <summary>
		/// From here to 199, most master-data record types get three consecutive codes in Create,
		/// Edit, DeleteMany order, for example RadioChannel 131 to 133 and Personnel 134 to 136.
		/// </summary>
		RadioChannel_Create = 131,
		RadioChannel_Edit = 132,
		RadioChannel_DeleteMany = 133,

		Personnel_Create = 134,
		Personnel_Edit = 135,
		Personnel_DeleteMany = 136,

		AlarmKeyword_Create = 137,
		AlarmKeyword_Edit = 138,
		AlarmKeyword_DeleteMany = 139,

		CommunicationDevice_Create = 140,
		CommunicationDevice_Edit = 141,
		CommunicationDevice_DeleteMany = 142,

		Resource_Create = 143,
		Resource_Edit = 144,
		/// <summary>
		/// The FMS status change uses 76, inside the mission-resource block 71 to 81, while the
		/// rest of the Resource group keeps 143 to 145.
		/// </summary>
		Resource_ChangeFMSStatus = 76,
		Resource_DeleteMany = 145,

		Building_Create = 146,
		Building_Edit = 147,
		Building_DeleteMany = 148,

		AlarmDetail_Create = 149,
		AlarmDetail_Edit = 150,
		AlarmDetail_DeleteMany = 151,

		SpecialEquipment_Create = 152,
		SpecialEquipment_Edit = 153,
		SpecialEquipment_DeleteMany = 154,

		District_Create = 155,
		District_Edit = 156,
		District_DeleteMany = 157,

		AbbreviationDescription_Create = 158,
		AbbreviationDescription_Edit = 159,
		AbbreviationDescription_DeleteMany = 160,

		MessageSubType_Create = 161,
		MessageSubType_Edit = 162,
		MessageSubType_DeleteMany = 163,

		MessageType_Create = 164,
		MessageType_Edit = 165,
		MessageType_DeleteMany = 166,

		MissionPriority_Create = 167,
		MissionPriority_Edit = 168,
		MissionPriority_DeleteMany = 169,

		PredefinedMessage_Create = 170,
		PredefinedMessage_Edit = 171,
		PredefinedMessage_DeleteMany = 172,

		OrganogramAbbreviation_Create = 173,
		OrganogramAbbreviation_Edit = 174,
		OrganogramAbbreviation_DeleteMany = 175,

		ResourceType_Create = 176,
		ResourceType_Edit = 177,
		ResourceType_DeleteMany = 178,

		ResourceGroupNameHint_Create = 179,
		ResourceGroupNameHint_Edit = 180,
		ResourceGroupNameHint_DeleteMany = 181,

		ResourceGroupTemplate_Create = 182,
		ResourceGroupTemplate_Edit = 183,
		ResourceGroupTemplate_DeleteMany = 184,

		VictimTriageLocation_Create = 185,
		VictimTriageLocation_Edit = 186,
		VictimTriageLocation_DeleteMany = 187,

		VictimDiagnoseHint_Create = 188,
		VictimDiagnoseHint_Edit = 189,
		VictimDiagnoseHint_DeleteMany = 190,

		VictimObservationHint_Create = 191,
		VictimObservationHint_Edit = 192,
		VictimObservationHint_DeleteMany = 193,

		MessageReceiverGroup_Create = 194,
		MessageReceiverGroup_Edit = 195,
		MessageReceiverGroup_DeleteMany = 196,

		MapPredefinedLayerGroup_Create = 197,
		MapPredefinedLayerGroup_Edit = 198,
		MapPredefinedLayerGroup_DeleteMany = 199,

		/// <summary>
		/// Once 199 is used, the master-data triplets continue at 1100, with MapPredefinedLayer
		/// taking 1100 to 1102.
		/// </summary>
		MapPredefinedLayer_Create = 1100,
		MapPredefinedLayer_Edit = 1101,
		MapPredefinedLayer_DeleteMany = 1102,


		DepartmentStation_Create = 1103,
		DepartmentStation_Edit = 1104,
		DepartmentStation_DeleteMany = 1105,

		DepartmentStation_ChangeOrder = 1106,
		DepartmentStation_ChangeParent = 1107,

		Role_Create = 1108,
		Role_Edit = 1109,
		Role_DeleteMany = 1110,

		DatabaseSiteSetting_SetValue = 1111,

		Symbol_Create = 1112,
		Symbol_Edit = 1113,
		Symbol_DeleteMany = 1114,

		LandmarkObjectType_Create = 1115,
		LandmarkObjectType_Edit = 1116,
		LandmarkObjectType_DeleteMany = 1117,

		LandmarkObjectDocumentType_Create = 1118,
		LandmarkObjectDocumentType_Edit = 1119,
		LandmarkObjectDocumentType_DeleteMany = 1120,

		/// <summary>
		/// Landmark-object sub-record codes run from 1121 to 1151, but not in declaration order.
		/// The manager-task edit is 1144, sharing is 1148, and the checklist codes 1145 to 1147 are
		/// written after the category codes 1149 to 1151.
		/// </summary>
		LandmarkObjectManagerTask_Create = 1121,
		LandmarkObjectPredefinedTask_Create = 1122,
		LandmarkObjectPredefinedTask_Edit = 1123,
		LandmarkObjectPredefinedTask_DeleteMany = 1124,

		/// <summary>
		/// These landmark sub-records end with Delete rather than DeleteMany, and the Rescue and
		/// PreventiveFP groups below have no delete code.
		/// </summary>
		LandmarkObjectBaseData_Create = 1125,
		LandmarkObjectBaseData_Edit = 1126,
		LandmarkObjectBaseData_Delete = 1127,

		LandmarkObjectContact_Create = 1128,
		LandmarkObjectContact_Edit = 1129,
		LandmarkObjectContact_Delete = 1130,

		LandmarkObjectDocument_Create = 1131,
		LandmarkObjectDocument_Edit = 1132,
		LandmarkObjectDocument_Delete = 1133,

		LandmarkObjectFireDepartment_Create = 1134,
		LandmarkObjectFireDepartment_Edit = 1135,
		LandmarkObjectFireDepartment_Delete = 1136,

		LandmarkObjectHazard_Create = 1137,
		LandmarkObjectHazard_Edit = 1138,
		LandmarkObjectHazard_Delete = 1139,

		LandmarkObjectRescue_Create = 1140,
		LandmarkObjectRescue_Edit = 1141,
	
		LandmarkObjectPreventiveFP_Create = 1142,
		LandmarkObjectPreventiveFP_Edit = 1143,
		
		LandmarkObjectManagerTask_Edit = 1144,

		LandmarkObject_Share = 1148,

		LandmarkObjectCategory_Create = 1149,
		LandmarkObjectCategory_Edit = 1150,
		LandmarkObjectCategory_DeleteMany = 1151,

		CheckList_Create = 1145,
		CheckList_Edit = 1146,
		CheckList_DeleteMany = 1147,


		/// <summary>
		/// Mission resource events use 71 to 81 and share that block with Resource_ChangeFMSStatus
		/// at 76.
		/// </summary>
		Mission_Resource_Add = 71,
		Mission_Resource_Edit = 72,
		Mission_Resource_Delete = 73,
		Mission_Resource_ResetMissionTime = 74,
		Mission_Resource_ChangeMissionStatusWithoutSendingDisaptchNote = 75,
		Mission_Resource_Group = 77,
		Mission_Resource_UnGroup = 78,
		Mission_Resource_Expand = 79,
		Mission_Resource_ChangeGPSPosition = 80,
		Mission_Resource_GetGPSPosition = 81,

		/// <summary>
		/// Mission map events run from 810 to 838. The number 811 is not assigned, and
		/// LinkedMap_Update takes 834, between the delete code 833 and Exit at 835.
		/// </summary>
		Mission_Map_Create = 810,

		Mission_Map_Request = 812,

		Mission_Map_Add_Element = 813,
		Mission_Map_Move_Element = 814,
		Mission_Map_Remove_Element = 815,
		Mission_Map_Update_Element = 816,

		Mission_Map_Add_Layer = 817,
		Mission_Map_Remove_Layer = 818,
		Mission_Map_Update_Layer = 819,

		Mission_Map_LinkedMap_Add = 820,
		Mission_Map_LinkedMap_Remove = 821,
		Mission_Map_LinkedMap_Update = 834,

		Mission_Map_WeatherInfo = 822,

		Mission_Map_Update_Organogram_Area_Marker = 823,
		Mission_Map_Delete_Organogram_Area_Marker = 824,

		Mission_Map_Create_Map_Marker = 825,
		Mission_Map_Update_Map_Marker = 826,
		Mission_Map_Delete_Map_Marker = 827,

		Mission_Map_Update_Resource_Marker = 828,
		Mission_Map_Delete_Resource_Marker = 829,

		Mission_Map_Update_Damage_Marker = 830,
		Mission_Map_Delete_Damage_Marker = 831,


		Mission_Map_ChangeName = 832,
		Mission_Map_Delete = 833,

		Mission_Map_Exit = 835,
		Mission_Map_PropertiesEdit=836,

		Mission_Map_IntialCreate = 837,

		Mission_Map_UpdateViewportParameters = 838,

		/// <summary>
		/// Mission enforcement events use 1200 to 1210: first the entity itself, then contacts and
		/// tasks as add, update, remove triples, then two information updates.
		/// </summary>
		Mission_Enforcement_Create = 1200,
		Mission_Enforcement_Delete = 1201,
		Mission_Enforcement_Edit = 1202,

		Mission_Enforcement_AddContact = 1203,
		Mission_Enforcement_UpdateContact = 1204,
		Mission_Enforcement_RemoveContact = 1205,

		Mission_Enforcement_AddEnforcementTask = 1206,
		Mission_Enforcement_UpdateEnforcementTask = 1207,
		Mission_Enforcement_RemoveEnforcementTask = 1208,

		Mission_Enforcement_UpdateInformationAuthor = 1209,
		Mission_Enforcement_UpdateInformationReference = 1210,

		/// <summary>
		/// From 1300 to 1438, groups mostly start at a multiple of ten, for example 1310 for
		/// mission victims and 1330 for map user settings, with unused numbers after most groups.
		/// </summary>
		MobileDevice_Create = 1300,
		MobileDevice_Edit = 1301,
		MobileDevice_DeleteMany = 1302,

		Mission_Victim_Create = 1310,
		Mission_Victim_Edit = 1311,
		Mission_Victim_AddMultiple = 1312,
		Mission_Victim_Delete = 1313,
		Mission_Victim_IsFavouriteSet = 1314,
		Mission_Victim_AddExtendedInformation = 1315,

		Mission_Organogram_Template_Use = 1320,

		Mission_MapUserSetting_Create = 1330,
		Mission_MapUserSetting_Delete = 1331,
		Mission_MapUserSetting_Edit = 1332,


		Resource_ResourceStreamUrl_Add = 1340,
		Resource_ResourceStreamUrl_Edit = 1341,
		Resource_ResourceStreamUrl_Delete = 1342,

		Resource_EditResourceFromAPILogic = 1350,


		ActiveDirectoryCache_Users_DeleteAll = 1360,
		ActiveDirectoryCache_Groups_DeleteAll = 1361,
		ActiveDirectoryCache_Users_AddMany = 1362,
		ActiveDirectoryCache_Groups_AddMany = 1363,

		Image_Upload = 1400,

		VideoStreamUrl_Create = 1410,
		VideoStreamUrl_Edit = 1411,
		VideoStreamUrl_DeleteMany = 1412,

		ResourceTelemetryData_Create = 1420,
		ResourceTelemetryData_Edit = 1421,
		ResourceTelemetryData_DeleteMany = 1422,

		VictimTelemetryData_Create = 1430,
		VictimTelemetryData_Edit = 1431,
		VictimTelemetryData_DeleteMany = 1432,

		Report_Create = 1433,
		Report_Edit = 1434,
		Report_DeleteMany = 1435,

		ExtendedProperty_Create = 1436,
		ExtendedProperty_Edit = 1437,
		ExtendedProperty_DeleteMany = 1438,

		/// <summary>
		/// ResourceView shares 1500 to 1502 with the organogram codes declared above; City, County
		/// and the address codes continue without gaps at 1503 to 1511.
		/// </summary>
		ResourceView_Create = 1500,
		ResourceView_Edit = 1501,
		ResourceView_DeleteMany = 1502,

		City_Create = 1503,
		City_Edit = 1504,
		City_DeleteMany = 1505,

		County_Create = 1506,
		County_Edit = 1507,
		County_DeleteMany = 1508,

		Addresse_Create = 1509,
		Addresse_Edit = 1510,
		Address_DeleteMany = 1511,

		ObjectCategory_ChangeParent = 1512,

		/// <summary>
		/// Document archive events have their own block, 1600 to 1604. The symbol definition and
		/// CRM timeline codes written after it return to 1514 to 1519.
		/// </summary>
		DocumentArchive_UpdateShareSettings = 1600,
		DocumentArchive_Create = 1601,
		DocumentArchive_Rename = 1602,
		DocumentArchive_Delete = 1603,
		DocumentArchive_AddChunck = 1604,
		
		SymbolDefinition_Create=1514,
		SymbolDefinition_Edit=1515,
		SymbolDefinition_DeleteMany=1516,

		CrmTimelineEvent_Create= 1517,
		CrmTimelineEvent_Edit = 1518,
		CrmTimelineEvent_Delete = 1519,

		/// <summary>
		/// The remaining codes sit in widely spaced blocks: 1700 for translations, 4200 for mobile
		/// sync, 8300 for landmark equipment, 8600 for simulation, 8700 for system signals, 8800
		/// for API users and 8900 for CRM scheduling.
		/// </summary>
		Translation_AddUpdate = 1700,

		MobileSync_DataEvent = 4200,

		LandmarkObject_Equipment_Add = 8300,
		LandmarkObject_Equipment_Edit = 8301,
		LandmarkObject_Equipment_Delete = 8302,
		
		Mission_SimulationEntity_Add = 8600,
		Mission_SimulationEntity_Edit = 8601,
		Mission_SimulationEntity_Delete = 8602,

		Mission_Simulation_TimerStart = 8603,
		Mission_Simulation_TimerPause = 8604,
		Mission_Simulation_TimerJump = 8605,

		Mission_SimulationMessageAttachments_Add = 8606,
		Mission_SimulationMessageAttachments_Delete = 8607,

		/// <summary>
		/// System codes 8700 to 8703 include their own start and end of the initial sync, separate
		/// from the Synchronization_ begin and end pairs at 10 to 13.
		/// </summary>
		System_Heartbeat = 8700,
		System_ResetDB = 8701,
		System_StartInitialSync = 8702,
		System_InitialSyncEnded = 8703,

		BraneMexLiveApiUser_CreateOrUpdate = 8800,

		Crm_AddSchedule = 8900,
		Crm_AddShift = 8901,
		Crm_EditShift = 8902,
		Crm_DeleteShift = 8903,
		Crm_AddShiftScheduleEntry = 8904,
		Crm_EditShiftScheduleEntry = 8905,
		Crm_DeleteShiftScheduleEntry = 8906,
		/// <summary>
		/// This last member has no trailing comma, so a member appended after it needs one added
		/// here.
		/// </summary>
		Crm_UpdateRoles = 8907
	}
}
