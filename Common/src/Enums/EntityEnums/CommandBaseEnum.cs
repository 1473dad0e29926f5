using Common.Attributes;

namespace Common.Enums.EntityEnums
{
    /// <summary>
    /// Command is the only base with a Head attribute, and it uses the Head size.
    /// </summary>
    [Base]
    public enum CommandBaseEnum
    {
        [Tab]
        [TranslationKey("SE_Command")]
        [Head(headPath: "se_staff_3")]
        [Range(107f, 130f, 311f, 162f)]
        [Rect(35, 197.5f, resizerPos: ResizerPosEnum.Center, size: SizeEnum.Head)]
        [Image("se_12_command")]
        Command = 1,
    }

}
