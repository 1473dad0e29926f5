/*
 * Burned body parts as a Flags enum, one bit per part from Head at 1 to Genitalies at 128,
 * combined by bitwise OR; Head | Torso, for example, is 9. No member names 0.
 */
using System;
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	[Flags]
	public enum VictimSilhouettePartBurnedEnum
	{
		[TranslationKey("VictimSilhouettePartBurnedEnum_Head")]
		Head = 1,

		[TranslationKey("VictimSilhouettePartBurnedEnum_LeftArm")]
		LeftArm = 2,

		[TranslationKey("VictimSilhouettePartBurnedEnum_RightArm")]
		RightArm = 4,

		[TranslationKey("VictimSilhouetteTypeEnum_Torso")]
		Torso = 8,

		[TranslationKey("VictimSilhouetteTypeEnum_Back")]
		Back = 16,

		[TranslationKey("VictimSilhouetteTypeEnum_LeftLeg")]
		LeftLeg = 32,

		[TranslationKey("VictimSilhouetteTypeEnum_RightLeg")]
		RightLeg = 64,

		[TranslationKey("VictimSilhouetteTypeEnum_Genitalies")]
		Genitalies = 128,
	}
}
