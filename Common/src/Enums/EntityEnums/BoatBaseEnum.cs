using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Boat has three Rect positions, and the middle one uses the Center resizer at Center size.
    /// </summary>
    [Base]
    public enum BoatBaseEnum
    {
        [Tab]
        [TranslationKey("SE_vehicles_offshore")]
        [Rect(277, 84, resizerPos: ResizerPosEnum.BL, size: SizeEnum.Standard)]
        [Rect(150, 235, resizerPos: ResizerPosEnum.Center, size: SizeEnum.Center)]
        [Rect(277, 419, resizerPos: ResizerPosEnum.BR, size: SizeEnum.Standard)]
        [Image("se_621_boat")]
        Boat = 1,


    }
}
