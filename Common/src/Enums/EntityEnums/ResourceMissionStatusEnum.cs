using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines the operational visibility status of a resource across the hierarchical mission organization.
	/// Determines whether a resource is visible and selectable at Mission, Organogram, or list level.
	/// </summary>
	[GenerateClientEnumAttribute]
	public enum ResourceMissionStatusEnum
	{
		/// <summary>
		/// Indicates the resource is not currently assigned to any active mission.
		/// Available resources are not visible at Mission level but are displayed at Organogram level
		/// when the ResourceOrganogramFilterTypeEnum.All filter is selected.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 1,

		/// <summary>
		/// Indicates the resource is assigned to the incident but is in a pre-staging or dispatch-only state,
		/// not yet deployed to the operational area. A resource can be Active at both Mission and Organogram levels.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Staging))]
		Staging = 2,

		/// <summary>
		/// Indicates the resource is actively deployed and engaged in mission operations at the incident.
		/// A resource can be Active at both Mission and Organogram levels.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Mission))]
		Mission = 3,

		/// <summary>
		/// Indicates the resource has completed its mission assignment and is no longer active at the incident.
		/// A resource can be completed at both Mission and Organogram levels.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Finished))]
		Finished = 4
	}
}
