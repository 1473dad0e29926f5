/*
 * Older set of working states for a resource, each value tagged with an icon, a translation key
 * and one or more dispatch owners taken from Central, Organogram, Crm and Program. Its values 1 to
 * 10 match ResourceWorkingStatusEnum by name and number, but the owner lists differ for Available.
 * DispatchOwnerAttribute appears several times on one member, which compiles only because that
 * attribute allows multiple use.
 */
using Common.Attributes;
using System;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Any reference to this enum raises a compiler warning with this message, pointing to
    /// ResourceWorkingStatusEnum.
    /// </summary>
    [Obsolete("To be removed - use ResourceWorkingStatusEnum instead.")]
	public enum ResourceRealizationsStatusEnum
	{
		/// <summary>
		/// Listed for all four owners, as are OnMarch and Defect.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateDispach")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Dispatch))]
		Dispatch = 1,

		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateForvard")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnMarch))]
		OnMarch = 2,

		/// <summary>
		/// Listed for Central, Organogram and Crm but not Program, whereas
		/// ResourceWorkingStatusEnum lists only Central here.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-ResourcesStateAvailable")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 3,

		/// <summary>
		/// Central is the only owner for Alarmed, as it is for OnPhone.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[ImageAttribute("icon-ResourcesStateAlarmed")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Alarmed))]
		Alarmed = 4,

		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-ResourcesStatePlanned")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Planned))]
		Planned = 5,

		/// <summary>
		/// Organogram is the only owner listed.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[ImageAttribute("icon-ResourcesStateBrake")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Break))]
		Break = 6,

		/// <summary>
		/// Listed for Central and Crm only.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-ResourcesStateSleeping")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Sleeping))]
		Sleeping = 7,

		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[ImageAttribute("icon-ResourcesStatePhone")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnPhone))]
		OnPhone = 8,

		/// <summary>
		/// Program is the only owner, and the translation key is the OnFinished one.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateUnavailable")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnFinished))]
		Finished = 9,

		/// <summary>
		/// Same icon and key as the matching member of ResourceWorkingStatusEnum.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateDamage2")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Defect))]
		Defect = 10
	}
}
