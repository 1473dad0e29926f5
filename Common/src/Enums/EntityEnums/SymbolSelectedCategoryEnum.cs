/*
 * Holds categories 2 to 7, 11 and 12 of SymbolCategoryAllEnum with the same numbers and keys. It
 * has no member for 1, 8, 9 or 10, which are exactly the values of SymbolCategoryTVAREnum, so the
 * two enums together cover all twelve categories without overlap. Casting 1 to this type gives an
 * unnamed value.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Symbol category enumeration
	/// </summary>

	public enum SymbolSelectedCategoryEnum
	{
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_fire_protection))]
		FireProtection = 2,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_rescue_service_medical_service_health_care))]
		Health = 3,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_personnel_care))]
		Care = 4,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_supply_and_logistics))]
		Logistic = 5,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_veterinary))]
		Veterianary = 6,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_management))]
		Leader = 7,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_Communication))]
		Communication = 11,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.OrganogramAreaDetailsView_LabelSymbol))]
		Symbol = 12

	}
}
