/*
 * Defines four symbol choices, each pairing a translation key with an image name. None (1) uses
 * the same SE_none key and se_None image as LogisticEnum.None.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[Symbol]
public enum LeaderEnum
{
    [TranslationKey("SE_none"), Image("se_None")]
    None = 1,

    [TranslationKey("SE_ict"), Image("se_362_ict")]
    Ict = 2,

    [TranslationKey("SE_exploration"), Image("se_363_exploration")]
    Exploration = 3,

    [TranslationKey("SE_warning"), Image("se_364_warning")]
    Warning = 4,
}
