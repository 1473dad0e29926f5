/*
 * Grades for simulation messages, each with its own icon. The numbers are shifted by one, so
 * GradeN has value N+1: Grade0 is 1 and Grade6 is 7.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[TranslationKeyAttribute(nameof(Translation.BaseEnumeration.Enum_SimulationMessageGrade))]
	[GenerateClientEnumAttribute]
	public enum SimulationMessageGradeEnum
	{
		[ImageAttribute("icon-Grade0")]
		Grade0 = 1,
		[ImageAttribute("icon-Grade1")]
		Grade1 = 2,
		[ImageAttribute("icon-Grade2")]
		Grade2 = 3,
		[ImageAttribute("icon-Grade3")]
		Grade3 = 4,
		[ImageAttribute("icon-Grade4")]
		Grade4 = 5,
		[ImageAttribute("icon-Grade5")]
		Grade5 = 6,
		[ImageAttribute("icon-Grade6")]
		Grade6 = 7,
	}
}
