using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Boat has three Rect positions, and the middle one uses the RL resizer at size L.
    /// </summary>
    [Base]
    public enum BoatBaseEnum
    {
        [Tab]
        [TranslationKey("SE_vehicles_offshore")]
        [Rect(277, 84, resizerPos: ResizerPosEnum.BL, size: SizeEnum.M)]
        [Rect(150, 235, resizerPos: ResizerPosEnum.RL, size: SizeEnum.L)]
        [Rect(277, 419, resizerPos: ResizerPosEnum.BR, size: SizeEnum.M)]
        [Image("se_621_boat")]
        Boat = 1,


    }
}
