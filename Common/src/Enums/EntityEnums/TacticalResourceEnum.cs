/*
 * Six tactical unit symbols, from None at 1 to CompanyHQ at 6, each with an image and a
 * translation key. The enum is marked with the Symbol attribute.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[Symbol]
	public enum TacticalResourceEnum
	{
		[ImageAttribute("se_None")]
		[TranslationKey("SE_none")]
		None = 1,
		[ImageAttribute("se_411_squad")]
		[TranslationKey("SE_Staff_Squad")]
		Squad= 2,
		[ImageAttribute("se_411_squad_hq_menu2")]
		[TranslationKey("SE_Squad")]

		SquadHQ = 3, 
		/// <summary>
		/// Platoon is the only member with a Rect attribute, placing a resizer at the bottom left
		/// with centred sizing.
		/// </summary>
		[ImageAttribute("se_413_platoon")]
		[TranslationKey("SE_group")]
		[Rect(20.000000, 175.500000, ResizerPosEnum.BL, SizeEnum.Center)]
		Platoon= 4,
		[ImageAttribute("se_414_company")]
		[TranslationKey("SE_Company")]

		Comapany= 5,
		[ImageAttribute("se_415_companyhq")]
		[TranslationKey("SE_CompanyHQ")]


		CompanyHQ=6

	}
}
