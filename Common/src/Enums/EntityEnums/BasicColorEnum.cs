/*
 * Names eleven basic colours numbered 1 to 11, each with a Color attribute holding three
 * components from 0 to 255, for example Orange as 255, 160, 0.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    public enum BasicColorEnum
    {
        [Color(0, 0, 0)]
        Black = 1,

        [Color(255, 0, 0)]
        Red = 2,

        [Color(0, 0, 255)]
        Blue = 3,

        [Color(255, 255, 0)]
        Yellow = 4,

        [Color(0, 255, 0)]
        Green = 5,

        [Color(153, 102, 51)]
        Brown = 6,

        [Color(255, 160, 0)]
        Orange = 7,

        [Color(255, 0, 255)]
        Pink = 8,

        [Color(128, 0, 128)]
        Purple = 9,

        [Color(128, 128, 128)]
        Gray = 10,

        [Color(255, 255, 255)]
        White = 11,
    }

}
