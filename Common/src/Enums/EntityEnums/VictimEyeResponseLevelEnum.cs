/*
 * Eye response levels 1 to 4, each with a translation key; a member's value equals its level
 * number, and 0 is undefined.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimEyeResponseLevelEnum
	{
		[TranslationKey("VictimEyeResponseLevelEnum_Level1")]
		Level1 = 1,

		[TranslationKey("VictimEyeResponseLevelEnum_Level2")]
		Level2,

		[TranslationKey("VictimEyeResponseLevelEnum_Level3")]
		Level3,

		[TranslationKey("VictimEyeResponseLevelEnum_Level4")]
		Level4,
	}
}
