/*
 * Categories for synchronization events. Every member has an explicit number, so the order of
 * declaration sets no value. Numbers run from 0 to 90 with gaps at 10, 11, 15 to 19 and 85. A new
 * member given a number already in use would become an alias of the existing name rather than a
 * separate category.
 */
namespace Common.Enums.EntityEnums
{
	public enum SynchronizationEventCategory
	{
		/// <summary>
		/// Unknown is 0, the default for an uninitialized value of this type.
		/// </summary>
		Unknown = 0,
		Synchronization = 1, 
		Session = 2, 
		Mission = 3,
		/// <summary>
		/// Declared before Mission_Organogram, though it is numbered 5 and Mission_Organogram is 4.
		/// </summary>
		User = 5,
		Mission_Organogram = 4,
		Mission_Damage = 6,
		Mission_Resource = 7,
		Mission_Message = 8,
		Mission_Maps = 9,
		Mission_Enforcement = 12,
		Mission_Victim = 13,
		Mission_MapUserSetting = 14,
		RadioChannel = 21,
		Personnel = 22,
		AlarmKeyword = 23,
		CommunicationDevice = 24,
		Resource = 25,
		Building = 26,
		AlarmDetail = 27,
		SpecialEquipment = 28,
		District = 29,
		AbbreviationDescription = 30,
		MessageSubType = 31,
		MessageType = 32,
		MissionPriority = 33,
		PredefinedMessage = 34,
		OrganogramAbbreviation = 35,
		ResourceType = 36,
		ResourceGroupNameHint = 37,
		ResourceGroupTemplate = 38,
		VictimTriageLocation = 39,
		VictimDiagnoseHint = 40,
		VictimObservationHint = 41,
		MessageReceiverGroup = 42,
		MapPredefinedLayerGroup = 43,
		MapPredefinedLayer = 44,
		DepartmentStation = 45,
		Role = 46,
		DefaultMapDatabaseSiteSetting = 47,
		Symbol = 48,
		MobileDevice = 49,
		ResourceStreamUrl = 50,
		/// <summary>
		/// Numbered 20, below its neighbours, which fall in 21 to 50 and 51 onward.
		/// </summary>
		LandmarkObjectCategory = 20,
		LandmarkObjectType = 51,
		LandmarkObjectDocumentType = 52,
		LandmarkObjectPredefinedTask = 53,
		LandmarkObjectManagerTask = 54,
		ActiveDirectoryDatabaseSiteSetting = 55,
		ActiveDirectoryCache = 56,
		LandmarkObjectBaseData = 57,
		LandmarkObjectContact = 58,
		LandmarkObjectDocument = 59,
		LandmarkObjectFireDepartment = 60,
		LandmarkObjectHazard = 61,
		LandmarkObjectRescue = 62,
		LandmarkObjectPreventiveFP = 63,
		LandmarkObjectSiteSetting = 64,
		Image = 65,
		VideoStreamUrl = 66,
		ResourceTelemetryData = 67,
		VictimTelemetryData = 68,
		CheckList = 69,
		MissionCheckList =70,
		BlockedFileExtensionSetting = 71,
		MaximumAttachmentSizeFromLocalDrive = 72,
		Report = 73,
		ExtendedProperty = 74,
		ResourceView = 75, 
		City = 76, 
		County = 77, 
		Address = 78,
		/// <summary>
		/// 80 is declared before 79, which is SymbolDefinition.
		/// </summary>
		DocumentArchive = 80,
		SymbolDefinition = 79,
		CrmTimelineEvent = 81,
		Translation = 82,
		LandmarkObjectEquipment = 83,
		ExternalIdentityProviderSettings = 84,
		Mission_SimulationEntity = 86,
		System = 87,
		BraneMexLiveApiUser = 88,
		CrmShiftSchedule = 89,
		MobileSyncEvent = 90

	}
}
