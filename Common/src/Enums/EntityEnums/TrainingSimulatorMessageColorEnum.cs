/*
 * Five simulator message colours, each tied by ColorAttribute to an RGB triple; for example, Red
 * is 251, 199, 168.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum TrainingSimulatorMessageColorEnum
	{

		[ColorAttribute(255,255,255)]
		White=1,
		[ColorAttribute(251,199,168)]
		Red=2,
		[ColorAttribute(204,255,255)]
		Blue=3,
		[ColorAttribute(255,255,204)]
		Yellow=4,
		[ColorAttribute(218,252,114)]
		Green=5
	}
}
