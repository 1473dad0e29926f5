/*
 * Roof choice for a symbol: None (1) or Roof (2), each with a Symbol translation key and an image.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[SymbolAttribute]
	public enum RoofEnum
	{

		[TranslationKeyAttribute(nameof(Translation.Symbol.SE_none))]
		[ImageAttribute("se_None")]
		None = 1,

		[TranslationKeyAttribute(nameof(Translation.Symbol.SE_stationary))]
		[ImageAttribute("se_roof")]
		Roof = 2

	}
}
