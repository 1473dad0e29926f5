/*
 * Lists four map colours, each with a translation key and a symbol image. The numbering differs
 * from BasicColorEnum, so Red is 3 here but 2 there, and a cast between the two enums gives a
 * different colour.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    public enum ColorsEnum
    {
        [TranslationKey("Map_ColorBlack")]
        [Image("Symbol_ColorBlack")]
        Black = 1,   

        [TranslationKey("Map_ColorBlue")]
        [Image("Symbol_ColorFloodWater")]
        Blue = 2,

        [TranslationKey("Map_ColorRed")]
        [Image("Symbol_ColorFire")]
        Red = 3,

        [TranslationKey("Map_ColorWhite")]
        [Image("Symbol_ColorWhite")]
        White = 4             
    }
}
