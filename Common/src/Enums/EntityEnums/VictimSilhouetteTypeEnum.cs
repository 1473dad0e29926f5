/*
 * Silhouette types Adult 1, Child 2 and Infant 3, each with a translation key and an icon taken
 * from the age and gender icons.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimSilhouetteTypeEnum
	{
		[Image("icon-VictimsAgeAdult")]
		[TranslationKey("VictimSilhouetteTypeEnum_Adult")]
		Adult = 1,

		[Image("icon-VictimsGenderChildMale")]
		[TranslationKey("VictimSilhouetteTypeEnum_Child")]
		Child,

		[Image("icon-VictimsAgeInfant")]
		[TranslationKey("VictimSilhouetteTypeEnum_Infant")]
		Infant,
	}
}
