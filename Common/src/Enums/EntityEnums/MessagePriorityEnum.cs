using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The priority of a message, ordered from low to high; NotSet (0) means no priority was given.
/// Alarm messages can only be forwarded as alarm.
/// </summary>
[TranslationKey("Enum_MessagePriority")]
[GenerateClientEnum]
public enum MessagePriorityEnum
{
    [TranslationKey("Enum_MessagePriority_NotUsed")]
    NotSet = 0,
    Low = 1,
    [TranslationKey("Enum_MessagePriority_Normal")]
    Normal = 2,
    [TranslationKey("Enum_MessagePriority_Fast")]
    High = 3,
    [TranslationKey("Enum_MessagePriority_Immediately")]
    Alarm = 4,
}
