using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines operational groups for resources across Staging and Mission areas.
	/// Each group indicates where a resource is currently assigned within the incident command structure.
	/// </summary>
	public enum ResourceGroupEnum
	{
		/// <summary>
		/// Represents all resources regardless of their operational status (Staging, Available, Mission).
		/// </summary>
		[ImageAttribute("Black")]
		[TranslationKeyAttribute("All")]
		All = 1,

		/// <summary>
		/// Represents resources that are available, not assigned to any specific mission or staging area.
		/// </summary>
		[ImageAttribute("#FF004A8A")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 2,

		/// <summary>
		/// Represents resources currently staged and waiting for mission deployment.
		/// </summary>
		[ImageAttribute("Green")]
		[TranslationKeyAttribute(nameof(Translation.Resources.ResourceManagementReport_StagingName))]
		Staging = 3,

		/// <summary>
		/// Represents resources currently actively deployed on a mission.
		/// </summary>
		[ImageAttribute("Red")]
		[TranslationKeyAttribute(nameof(Translation.Resources.ResourceManagementReport_MissionName))]
		Mission = 4
	}
}
