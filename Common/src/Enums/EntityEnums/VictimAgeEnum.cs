/*
 * Victim age bands from Unknown at 1 up to Senior at 7; every band except Unknown names an icon
 * image.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimAgeEnum
	{
		Unknown = 1,

		[Image("icon-VictimsAgeInfant")]
		Infant,

		[Image("icon-VictimsAgeToddler")]
		Toddler,

		[Image("icon-VictimsAgeSchoolchild")]
		Schoolchild,

		[Image("icon-VictimsAgeYouth")]
		Youth,

		[Image("icon-VictimsAgeAdult")]
		Adult,

		[Image("icon-VictimsAgeSenior")]
		Senior
	}
}
