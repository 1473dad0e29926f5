using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines the current dispatch state of a resource in the context of mission operations.
	/// </summary>
	[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_MissionResourceState))]
	public enum ResourceMissionStateEnum
	{
		/// <summary>
		/// Indicates the resource is in dispatch status, being directed to a mission area.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/kn.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Dispatch))]
		Dispatch = 1,

		/// <summary>
		/// Indicates the resource is on the road, moving towards its designated mission area.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/arrow-right.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnMarch))]
		OnMarch = 2,

		/// <summary>
		/// Indicates the resource has reached its mission area and is available for operational tasks.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/check.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 3
	}
}
