/*
 * Rescue service kinds for organogram resources. Members 1 to 7 carry translation keys and icons,
 * while None and 8 to 16 carry neither.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines the rescue service type classification for organogram resources.
	/// Determines icon display and service grouping for resource organization and legends.
	/// </summary>
	[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_ResourceServices))]
	[GenerateClientEnumAttribute]
	public enum ResourceServicesEnum
	{
		/// <summary>
		/// Each service pairs a BaseEnumeration translation key with an icon-Forces image.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_Fire))]
		[ImageAttribute("icon-ForcesFire")]
		Fire = 1,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_Usar))]
		[ImageAttribute("icon-ForcesUSAR")]
		Usar = 2,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_EMS))]
		[ImageAttribute("icon-ForcesEMS")]
		EMS = 3,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_Police))]
		[ImageAttribute("icon-ForcesPolice")]
		Police = 4,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_Army))]
		[ImageAttribute("icon-ForcesMilitary")]
		Army = 5,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_Other))]
		[ImageAttribute("icon-ForcesOther")]
		Other = 6,

		/// <summary>
		/// HiddenAttribute marks All as hidden, while it keeps its key and icon.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.ResourceServices_All))]
		[ImageAttribute("icon-ForcesAll")]
		[HiddenAttribute]
		All = 7,

		/// <summary>
		/// Declared after All but numbered 0, which is the default value of this enum type. Every
		/// number is explicit, so the order in the source sets no value.
		/// </summary>
		None = 0,
		ABC = 8,
		Rescue = 9,
		Logistics = 10,
		Medical = 11,
		MissionResourceGroup = 12,
		Pogotovje = 13,
		War = 14,
		CivilProtection = 15,
		Ambulance = 16
	}
}
