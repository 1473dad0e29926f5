/*
 * Motor response levels 1 to 6, each with a translation key; values start at 1, so Level6 is 6 and
 * 0 is no member.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimMotorReponseLevelEnum
	{
		[TranslationKey("VictimMotorReponseLevelEnum_Level1")]
		Level1 = 1,

		[TranslationKey("VictimMotorReponseLevelEnum_Level2")]
		Level2,

		[TranslationKey("VictimMotorReponseLevelEnum_Level3")]
		Level3,

		[TranslationKey("VictimMotorReponseLevelEnum_Level4")]
		Level4,

		[TranslationKey("VictimMotorReponseLevelEnum_Level5")]
		Level5,

		[TranslationKey("VictimMotorReponseLevelEnum_Level6")]
		Level6,
	}
}
