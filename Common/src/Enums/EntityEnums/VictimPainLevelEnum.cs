/*
 * Pain levels 0 to 10 stored as values 1 to 11, so a level's value is its number plus one; Level6,
 * for example, is 7. Every level has a translation key, and only the even levels carry an icon.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimPainLevelEnum
	{
		[TranslationKey("VictimPainLevelEnum_Level0")]
		[Image("icon-PainNoPain")]
		Level0 = 1,

		/// <summary>
		/// Odd levels such as this one carry no Image attribute.
		/// </summary>
		[TranslationKey("VictimPainLevelEnum_Level1")]
		Level1 = 2,

		[TranslationKey("VictimPainLevelEnum_Level2")]
		[Image("icon-PainLittle")]
		Level2 = 3,

		[TranslationKey("VictimPainLevelEnum_Level3")]
		Level3 = 4,

		[TranslationKey("VictimPainLevelEnum_Level4")]
		[Image("icon-PainModerate")]
		Level4 = 5,

		[TranslationKey("VictimPainLevelEnum_Level5")]
		Level5 = 6,

		[TranslationKey("VictimPainLevelEnum_Level6")]
		[Image("icon-PainBad")]
		Level6 = 7,

		[TranslationKey("VictimPainLevelEnum_Level7")]
		Level7 = 8,

		[TranslationKey("VictimPainLevelEnum_Level8")]
		[Image("icon-PainSevere")]
		Level8 = 9,

		[TranslationKey("VictimPainLevelEnum_Level9")]
		Level9 = 10,

		[TranslationKey("VictimPainLevelEnum_Level10")]
		[Image("icon-PainUnbearable")]
		Level10 = 11,
	}
}
