/*
 * Staff symbol variants numbered 1 to 6. Their translation keys are literal strings rather than
 * nameof references, so a mistyped key is not caught at compile time.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[SymbolAttribute]
	public enum StaffEnum
	{

		[TranslationKeyAttribute("se_staff_3_root")]
		Staff3WithRoot = 1,

		[TranslationKeyAttribute("se_staff_3")]
		Staff3WithStar = 2,

		[TranslationKeyAttribute("se_staff_4")]
		Staff4 = 3,

		[TranslationKeyAttribute("se_staff_root")]
		StaffRoot = 4,

		[TranslationKeyAttribute("se_staff_generic")]
		StaffGeneric = 5,

		[TranslationKeyAttribute("se_staff_main")]
		StaffMain = 6

	}
}
