/*
 * Lists the aircraft base symbols, each tagged with a tab marker, a translation key, two Rect
 * attributes and an image.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    [Base]
    public enum AircraftBaseEnum
    {

        /// <summary>
        /// Both Rect attributes share the first argument and differ in the second argument and the
        /// resizer, BL then BR; Helicopter repeats this pattern with its own numbers.
        /// </summary>
        [Tab]
        [TranslationKey("SE_aircraft")]
        [Rect(270, 84, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Rect(270, 419, resizerPos: ResizerPosEnum.BR, size: SizeEnum.Standard)]
        [Image("se_631_aircraft")]
        Aircraft = 1,

        [Tab]
        [TranslationKey("SE_plane")]
        [Rect(213, 124, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Rect(213, 372, resizerPos: ResizerPosEnum.BR, size: SizeEnum.Standard)]
        [Image("se_632_helicopter")]
        Helicopter = 2,


    }
}
