/*
 * Defines two accuracy levels, Content as 1 and Exact as 2. Each member's key extends
 * Enum_MessageAccuracy, the key placed on the type itself.
 */
using Common.Attributes;

namespace Common.Enums.EntityEnums;

[TranslationKey("Enum_MessageAccuracy")]
[GenerateClientEnumAttribute]
public enum MessageAccuracyEnum
{
    [TranslationKey("Enum_MessageAccuracy_Content")]
    Content = 1,
    [TranslationKey("Enum_MessageAccuracy_Exact")]
    Exact = 2,
}
