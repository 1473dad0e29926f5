/*
 * Holds TacticalResource 1, Verband 8 and Roof 10 from SymbolCategoryAllEnum and leaves out
 * Administration 9, with matching numbers and keys.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines symbol categories for TV resources.
	/// </summary>
	public enum SymbolCategoryTVEnum
	{
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_resource))]
		TacticalResource = 1,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_tactical_company))]
		Verband = 8,

		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_stationary))]
		Roof = 10
	}
}
