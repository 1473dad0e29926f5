/*
 * Subset of SymbolCategoryAllEnum holding 1, 8 and 9 with the same names, numbers and translation
 * keys, so values convert by number.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines symbol categories for TVA resources.
	/// </summary>
	public enum SymbolCategoryTVAEnum
	{
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_resource))]
		TacticalResource = 1,


		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_company))]
		Verband = 8,


		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_administrative_levels))]
		Administration = 9
	}
}
