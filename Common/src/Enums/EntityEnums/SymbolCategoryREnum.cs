using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	/// <summary>
	/// Defines symbol categories for resources with roof symbols.
	/// </summary>
	public enum SymbolCategoryREnum
	{
		/// <summary>
		/// Must stay at 10 to match SymbolCategoryAllEnum.Roof.
		/// </summary>
		[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.SE_stationary))]
		Roof = 10
	}
}
