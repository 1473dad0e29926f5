/*
 * Contamination dangers with images; None is 0 and the others are powers of two: Radiation 1, Bio
 * 2, Chem 4, Burn 8.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimDangerEnum
	{
		None,

		[Image("contamination-list-radiation")]
		Radiation,

		[Image("contamination-list-bio")]
		Bio,

		[Image("contamination-list-chem")]
		Chem = 4,

		[Image("contamination-list-burn")]
		Burn = 8,
	}
}
