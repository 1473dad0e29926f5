/*
 * Ranks the object kinds built when a synchronisation item is created, by numeric value.
 * Mission-level kinds take 1 to 5, administration kinds take 100 to 139, and Autonome takes 200.
 */
namespace DomainModel.Enums
{
	/// <summary>
	/// Defines the order in which objects are created when creating a Synchronisatioitem.
	/// </summary>
	public enum SynchronizationCreatorOrderEnum
	{
		Mission = 1,

		/// <summary>
		/// Implicit values continue from Mission: Organogram 2, Damage 3, Resource 4,
		/// MissionCheckList 5.
		/// </summary>
		Organogram,

		Damage,

		Resource,

		MissionCheckList,

		// After Administration_ with 10 as prefix

		Administration_Role = 101,

		Administration_Symbol = 102,

		Administration_RadioChannel = 103,

		Administration_CommunicationDevice = 104,

		Administration_SpecialEquipment = 105,

		Administration_District = 106,

		Administration_AlarmDetail = 107,

		Administration_MissionPriority = 108,

		Administration_DepartmentStation = 109,

		Administration_AbbreviationDescription = 110,

		Administration_MessageType = 111,

		Administration_VictimTriageLocation = 112,

		Administration_VictimDiagnoseHint = 113,

		Administration_VictimObservationHint = 114,

		Administration_ResourceGroupNameHint = 115,

		Administration_MessageReceiverGroup = 116,

		Administration_MapPredefinedLayer = 117,

		Administration_MapPredefinedLayerGroup = 118,

		Administration_AlarmKeyword = 119,

		Administration_ResourceType = 120,

		Administration_Building = 121,

		Administration_Personnel = 122,

		Administration_MessageSubType = 123,

		Administration_PredefinedMessage = 124,

		Administration_OrganogramAbbreviation = 125,

		Administration_Resource = 126,

		Administration_ResourceGroupTemplate = 127,

		Administration_User = 128,

		/// <summary>
		/// Declared late but valued 100, so by value it ranks before Administration_Role at 101.
		/// </summary>
		Administration_LandmarkObjectCategory = 100,

		Administration_LandmarkObjectType = 129,

		/// <summary>
		/// Valued 139, above every other administration member, although it is declared between 129
		/// and 130.
		/// </summary>
		Administration_ActiveDirectorySettings = 139,

		Administration_BraneMexLiveApiUser = 130,

		Administration_VideoStreamUrl = 131,

		Administration_ResourceTelemetryData = 132,

		Administration_VictimTelemetryData = 133,

		Administration_CheckList = 134,

		Administration_Report = 135,

		/// <summary>
		/// Has no Administration_ prefix, yet takes 136 inside the administration range.
		/// </summary>
		ExtendedProperty = 136,

		Administration_ResourceView = 137,
		/// <summary>
		/// 200 is the highest value, so by value this kind ranks last.
		/// </summary>
		Autonome = 200
	}
}
