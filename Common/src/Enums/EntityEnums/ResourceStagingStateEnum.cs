using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines the current dispatch state of a resource in the context of staging area operations.
	/// </summary>
	[TranslationKeyAttribute(nameof(Translation.SharedResources.Enum_StagingResourceState))]
	public enum ResourceStagingStateEnum
	{
		/// <summary>
		/// Indicates the resource is in dispatch status, being directed to the staging area.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/kn.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Dispatch))]
		Dispatch = 1,

		/// <summary>
		/// Indicates the resource is on the road, moving towards its assigned staging area.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/arrow-right.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnMarch))]
		OnMarch = 2,

		/// <summary>
		/// Indicates the resource has reached the staging area and is available for deployment.
		/// </summary>
		[ImageAttribute("/BrineRio;component/Content/Images/check.png")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 3
	}
}
