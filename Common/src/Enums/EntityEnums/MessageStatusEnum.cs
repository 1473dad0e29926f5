using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The processing or sending state of a message; see MessageStatusEnumHelper for the statuses
/// offered to callers.
/// </summary>
[TranslationKey("Enum_MessageStatus")]
[GenerateClientEnum]
public enum MessageStatusEnum
{
    [TranslationKey("MessageStatusEnum_Open")]
    Open = 1,
    [TranslationKey("MessageStatusEnum_InProcess")]
    InProcess = 2,
    [TranslationKey("MessageStatusEnum_Completed")]
    Completed = 3,
    Canceled = 4,
    [TranslationKey("MessageStatusEnum_ToSend")]
    ToSend = 5,
    Sent = 6,
    NotSent = 7,
    NotDelivered = 8,
    Forwarded = 9,
    ForwardedByQualityManager = 10,
    Hidden = 11,
    NotUsed = 12,
    /// <summary>
    /// Looping states: a message waiting on the master for its global number (LoopingMaster), or
    /// on a client still being sent (LoopingSend) or sent and waiting for confirmation
    /// (LoopingSent). AssignMessageNumberStartupJob resumes messages in these states at startup.
    /// </summary>
    LoopingMaster = 13,
    LoopingSend = 14,
    LoopingSent = 15,
}
