using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// Whether a message came in or went out; see MessageDirectionEnumHelper.
/// </summary>
[TranslationKey("Enum_MessageDirection")]
[GenerateClientEnum]
public enum MessageDirectionEnum
{
    [TranslationKey("Enum_MessageDirection_Incoming")]
    Incoming = 1,
    [TranslationKey("Enum_MessageDirection_Outgoing")]
    Outgoing = 2,
}
