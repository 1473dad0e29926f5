/*
 * Gender codes 1 to 6; Unknown (5) and UnknownChild (6) have no image, unlike Male through
 * FemaleChild.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimGenderEnum
	{
		[Image("icon-VictimsGenderMale")]
		Male = 1,

		[Image("icon-VictimsGenderFemale")]
		Female,

		[Image("icon-VictimsGenderChildMale")]
		MaleChild,

		[Image("icon-VictimsGenderChildFemale")]
		FemaleChild,

		Unknown,

		UnknownChild,
	}
}
