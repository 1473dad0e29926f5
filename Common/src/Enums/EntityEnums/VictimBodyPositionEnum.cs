/*
 * Body positions valued 1 to 4, each paired with an icon; 0 is not a defined member.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	[GenerateClientEnum]
	public enum VictimBodyPositionEnum
	{
		[Image("icon-PositionLaying")]
		Laying = 1,

		[Image("icon-PositionSitting")]
		Sitting,

		[Image("icon-PositionWalking")]
		Walking,

		[Image("icon-PositionWheelchair")]
		Wheelchair,
	}
}
