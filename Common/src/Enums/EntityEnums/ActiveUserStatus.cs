/*
 * Active-user states numbered upward from Active = 1 and marked with GenerateClientEnum.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnum]
public enum ActiveUserStatus
{
    [TranslationKey("ActiveUserStatus_Active")]
    Active = 1,

    [TranslationKey("ActiveUserStatus_ForcedToFinish")]
    ForcedToFinish,

    [TranslationKey("ActiveUserStatus_TakeOver")]
    TakeOver,

    /// <summary>
    /// CloseAppImmediately takes 4, TakeOverFromGeomaps 5 and TakeOverFromMap 6, and none of them
    /// has a TranslationKey.
    /// </summary>
    CloseAppImmediately,
    TakeOverFromGeomaps,
    TakeOverFromMap
}
