/*
 * Full list of twelve symbol categories, numbered 1 to 12, each tied to a BaseEnumeration
 * translation key. The smaller SymbolCategoryTV, TVA, TVAR, R and Selected enums reuse these exact
 * numbers and keys, so converting a value between them by number keeps the same category. For
 * example, Verband is 8 in every enum that has it.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines all available symbol categories across the system.
	/// Used for categorizing map symbols and visual representation of resources.
	/// </summary>
	public enum SymbolCategoryAllEnum
	{
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_resource))]
		TacticalResource = 1,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_fire_protection))]
		FireProtection = 2,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_rescue_service_medical_service_health_care))]
		Health =3,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_personnel_care))]
		Care =4,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_supply_and_logistics))]
		Logistic =5,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_veterinary))]
		Veterianary =6,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_management))]
		Leader =7,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_company))]
		Verband =8,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_administrative_levels))]
		Administration=9,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_stationary))]
		Roof = 10,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_Communication))]
		Communication = 11,

		/// <summary>
		/// Symbol takes the OrganogramAreaDetailsView_LabelSymbol key rather than an SE_ key.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.OrganogramAreaDetailsView_LabelSymbol))]
		Symbol = 12

	}
}
