/*
 * Window title colours from Blue at 1 to Pink at 8, each with a Color attribute that gives three
 * hex byte components.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
	public enum WindowTitleColorEnum
	{
		[Color(0x19, 0x76, 0xD2)]
		Blue = 1,

		[Color(0xFF, 0x00, 0x00)]
		Red,

		[Color(0x00, 0x00, 0x00)]
		Black,

		[Color(0xFF, 0xFF, 0x00)]
		Yellow,

		[Color(0x00, 0xFF, 0x00)]
		Green,

		[Color(0x99, 0x66, 0x33)]
		Brown,

		[Color(0xF7, 0x63, 0x0C)]
		Orange,

		[Color(0xFF, 0x00, 0xFF)]
		Pink,
	}
}
