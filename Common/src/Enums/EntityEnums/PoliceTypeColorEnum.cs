/*
 * Nine colours with RGB triples in their Color attributes. Black is set to 1 and the rest follow
 * implicitly, so Red is 2 and White is 9, and inserting a colour renumbers those after it.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    public enum PoliceTypeColorEnum
    {
        [Color(0, 0, 0)]
        Black = 1,
        [Color(255, 0, 0)]
        Red,
        [Color(0, 0, 255)]
        Blue,
        [Color(255, 255, 0)]
        Yellow,
        [Color(0, 255, 0)]
        Green,
        [Color(153, 102, 51)]
        Brown,
        [Color(255, 160, 0)]
        Orange,
        [Color(255, 0, 255)]
        Pink,
        [Color(255, 255, 255)]
        White
    }
}
