using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines resource health status based on personnel count relative to nominal and present staffing.
	/// Indicates operational readiness and capacity of a resource.
	/// </summary>
	public enum ResourceHealthStatusEnum
	{
		/// <summary>
		/// Indicates a resource is fully available with sufficient personnel present to meet operational requirements.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		[ImageAttribute("icon-ResourcesStateAvailable")]
		Available = 1,

		/// <summary>
		/// Indicates a resource is partially available with reduced personnel capacity but still operational.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		[ImageAttribute("icon-ResourcesStateHalf")]
		AvailableHalf = 2,

		/// <summary>
		/// Indicates a resource is unavailable with critically insufficient personnel for operations.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		[ImageAttribute("icon-ResourcesStateUnavailable")]
		Unavailable = 3
	}
}
