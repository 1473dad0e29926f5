/*
 * Simulation item colors, each carrying three color component values in ColorAttribute.
 */
using Common;
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum SimulationItemColorEnum
	{
		[ColorAttribute( 0, 0, 0)]
		Black = 1,
		[ColorAttribute(255, 0, 0)]
		Red = 2,
		[ColorAttribute(0, 0,255)]
		Blue = 3
	}
}
