/*
 * Burn extent codes: Unknown is 1, then Percents0 to Percents100 take 2 to 6, so a value is a
 * code, not the percentage.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimBurnPercentageEnum
	{
		[TranslationKey("Unknown")]
		Unknown = 1,

		[TranslationKey("Victims_Burn_Percentage_0")]
		Percents0 = 2,

		[TranslationKey("Victims_Burn_Percentage_25")]
		Percents25,

		[TranslationKey("Victims_Burn_Percentage_50")]
		Percents50,

		[TranslationKey("Victims_Burn_Percentage_75")]
		Percents75,

		[TranslationKey("Victims_Burn_Percentage_100")]
		Percents100,
	}
}
