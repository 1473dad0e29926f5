/*
 * Working states for a resource, each carrying an icon, a translation key and the dispatch owners
 * it is listed for, among Central, Organogram, Crm and Program. Values 1 to 10 repeat the names
 * and numbers of the obsolete ResourceRealizationsStatusEnum, so casting a number between the two
 * lands on the same name. Values 11 and 12 exist only here.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnumAttribute]
	public enum ResourceWorkingStatusEnum
	{
		/// <summary>
		/// Dispatch, OnMarch and Defect are the members listed for all four owners.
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
		/// Only Central is listed here, whereas the obsolete enum also lists Organogram and Crm for
		/// Available.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[ImageAttribute("icon-ResourcesStateAvailable")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Available))]
		Available = 3,

		/// <summary>
		/// Alarmed and OnPhone are listed for Central alone.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[ImageAttribute("icon-ResourcesStateAlarmed")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Alarmed))]
		Alarmed = 4,

		/// <summary>
		/// Planned is listed for every owner except Program.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-ResourcesStatePlanned")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Planned))]
		Planned = 5,

		/// <summary>
		/// Break is the only member whose single owner is Organogram.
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
		/// Program alone owns Finished, which shows the unavailable icon and the OnFinished key.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateUnavailable")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_OnFinished))]
		Finished = 9,

		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Central)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Program)]
		[ImageAttribute("icon-ResourcesStateDamage2")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_Defect))]
		Defect = 10,

		/// <summary>
		/// InMission is listed for Organogram and Crm and reuses the icon-MsgRunning image that
		/// SimulationMessageStatusEnum.SentAndInProgress also uses.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Organogram)]
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-MsgRunning")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_InMission))]
		InMission = 11,

		/// <summary>
		/// Crm is the only owner. The icon is the same one Available uses, so the displayed image
		/// alone does not tell InStaging apart from Available.
		/// </summary>
		[DispatchOwnerAttribute(ResourceDispatchOwnerEnum.Crm)]
		[ImageAttribute("icon-ResourcesStateAvailable")]
		[TranslationKeyAttribute(nameof(Translation.SharedResources.CommonEnum_InStaging))]
		InStaging = 12
	}
}
