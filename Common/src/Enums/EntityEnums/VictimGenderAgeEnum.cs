/*
 * Combined gender and age groups from AdultMale at 1 to ChildFemale at 6, each with a translation
 * key and an icon. Several icons are shared with VictimGenderEnum and VictimAgeEnum; Senior and
 * Infant, for example, use the age icons.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimGenderAgeEnum
	{
		[TranslationKey("VictimGenderAgeEnum_AdultMale")]
		[Image("icon-VictimsGenderMale")]
		AdultMale = 1,

		[TranslationKey("VictimGenderAgeEnum_AdultFemale")]
		[Image("icon-VictimsGenderFemale")]
		AdultFemale,

		[TranslationKey("VictimGenderAgeEnum_Senior")]
		[Image("icon-VictimsAgeSenior")]
		Senior,

		[TranslationKey("VictimGenderAgeEnum_Infant")]
		[Image("icon-VictimsAgeInfant")]
		Infant,

		[TranslationKey("VictimGenderAgeEnum_ChildMale")]
		[Image("icon-VictimsGenderChildMale")]
		ChildMale,

		[TranslationKey("VictimGenderAgeEnum_ChildFemale")]
		[Image("icon-VictimsGenderChildFemale")]
		ChildFemale,
	}
}
