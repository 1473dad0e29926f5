/*
 * Verbal response levels 1 to 5, each with a translation key; a member's value equals its level
 * number, and 0 is undefined.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimVerbalResponseLevelEnum
	{
		[TranslationKey("VictimVerbalResponseLevelEnum_Level1")]
		Level1 = 1,

		[TranslationKey("VictimVerbalResponseLevelEnum_Level2")]
		Level2,

		[TranslationKey("VictimVerbalResponseLevelEnum_Level3")]
		Level3,

		[TranslationKey("VictimVerbalResponseLevelEnum_Level4")]
		Level4,

		[TranslationKey("VictimVerbalResponseLevelEnum_Level5")]
		Level5,
	}
}
