using Common.Attributes;

namespace Common.Enums.EntityEnums;

/// <summary>
/// The processing states a user can set on a message. Each value equals the MessageStatusEnum
/// value of the same name, so a message status converts to a processing status by a cast.
/// </summary>
[GenerateClientEnum]
public enum MessageProcessingStatusEnum
{
    [TranslationKey("MessageStatusEnum_Open")]
    Open = MessageStatusEnum.Open,
    [TranslationKey("MessageStatusEnum_InProcess")]
    InProcess = MessageStatusEnum.InProcess,
    [TranslationKey("MessageStatusEnum_Completed")]
    Completed = MessageStatusEnum.Completed,
    Canceled = MessageStatusEnum.Canceled,
}
