/*
 * The three categories of SymbolCategoryTVAEnum plus Roof at 10, all with the same numbers and
 * keys as SymbolCategoryAllEnum. The remaining eight categories are exactly those of
 * SymbolSelectedCategoryEnum.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines symbol categories for TVAR resources.
	/// </summary>
	public enum SymbolCategoryTVAREnum
	{
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_resource))]
		TacticalResource = 1,


		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_company))]
		Verband = 8,


		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_administrative_levels))]
		Administration = 9,


		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_stationary))]
		Roof = 10
	}
}
