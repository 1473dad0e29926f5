/*
 * Distinguishes Static (1) from Live (2), each with its own translation key.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[GenerateClientEnumAttribute]
public enum LayerFromUrlTypeEnum
{
    [TranslationKey("LayerFromUrlTypeEnum_Static")]
    Static = 1,
    [TranslationKey("LayerFromUrlTypeEnum_Live")]
    Live = 2
}
